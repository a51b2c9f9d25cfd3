namespace WeldeRo.Services.Models
{
    /// <summary>
    /// An employee as the API adds it, with the reporting manager's details.
    /// </summary>
    public class KEmployee
    {
        public string Name { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public string position { get; set; }
        public string Employeestatus { get; set; }
        public string ManegerEmail { get; set; }
        public string ManegerName { get; set; }
        public string ManegerPosition { get; set; }
    }

    /// <summary>
    /// An employee known to the API, with its id; the error fields tell why a lookup failed.
    /// </summary>
    public class KRegisteredEmployee : KEmployee
    {
        public int EmployeeID { get; set; }
        public bool isError { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}

/*
 * Plain name and id pair; the id is a string, not an int.
 */
namespace WeldeRo.Services.Models
{
    public class Department
    {
        public string DepartmentName { get; set; }
        public string DepartmentId { get; set; }
    }
}

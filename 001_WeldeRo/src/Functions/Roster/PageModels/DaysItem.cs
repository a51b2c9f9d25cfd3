/*
 * Plain data holder pairing a short name with a full name.
 */
namespace WeldeRo.Functions.Roster.PageModels
{
    public class DaysItem
    {
        public string Name { get; set; }

        public string FullName { get; set; }
    }
}

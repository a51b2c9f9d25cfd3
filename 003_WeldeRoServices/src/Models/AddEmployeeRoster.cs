/*
 * Pairs one employee id with date strings and a cab-required flag.
 */
using System.Collections.Generic;

namespace WeldeRo.Services.Models
{
    public class AddEmployeeRoster
    {
        public int employeeId { get; set; }
        public List<string> dates { get;set; }
        public bool cabrequired { get; set; }
    }
}

/*
 * Describes one employee's roster row, plus the JSON envelope for roster calls, whose data,
 * success and message keys map onto Pascal-case properties through Newtonsoft attributes.
 */
using System;
using Newtonsoft.Json;

namespace WeldeRo.Services.Models
{
    public class EmployeeRoster
    {
        public int employeeId { get; set; }
        public int RosterId { get; set; }
        public string Name { get; set; }
        public string email { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Typed as object, like the meal and shift fields, so any JSON value type deserializes
        /// without a conversion error.
        /// </summary>
        public object reportingManeger { get; set; }
        public DateTime Date { get; set; }
        public string CabRequired { get; set; }
        public object breakfast { get; set; }
        public object lunch { get; set; }
        public object lunchPreference { get; set; }
        public object shift { get; set; }
    }

    public class EmployeeRosterResponse
    {
        [JsonProperty("data")]
        public EmployeeClass EmployeeResponse { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("message")]
        public object Message { get; set; }
    }
}

/*
 * Response shape for shifts: success flag, untyped message and an array of entries holding id,
 * code and description.
 */
namespace WeldeRo.Functions.Roster.PageModels
{
    public class Shift
    {
        public ShiftClass[] data { get; set; }
        public bool success { get; set; }
        public object message { get; set; }
    }

    public class ShiftClass
    {
        public long shiftId { get; set; }
        public string shiftCode { get; set; }
        public string shiftDesc { get; set; }
    }
}

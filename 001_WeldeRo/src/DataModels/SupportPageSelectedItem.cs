/*
 * Support page options, numbered from one, so zero matches neither member.
 */
namespace WeldeRo.DataModels
{
    public enum SupportPageSelectedItem
    {
        Call = 1,
        Mail = 2
    }
}

/*
 * Date kind; None is zero, so an unset value defaults to None.
 */
namespace WeldeRo.Functions.Roster.PageModels
{
    public enum DateTypeEnum
    {
        None = 0,
        Weekend = 1,
        Weekday = 2
    }
}

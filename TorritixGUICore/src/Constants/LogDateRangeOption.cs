/*
 * Log date ranges whose values equal their length in days.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum LogDateRangeOption
    {
        SevenDays = 7,
        FifteenDays = 15,
        ThirtyDays = 30,
        NinetyDays = 90,
        OneYear = 365,
    }
}

/*
 * Four recurrence kinds a scheduled event can use, each with an explicit numeric value.
 */
namespace Torritix.Obviria.Scheduler
{
    public enum RecurrenceType
    {
        OneTimeOnly = 0,
        EveryNumberOfDays = 1,
        Weekly = 2,
        Monthly = 3
    }
}

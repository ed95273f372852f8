/*
 * Analytics event kinds; SendAnalytics picks the endpoint and the payload from the value.
 */
namespace Common.Licensing.Models
{
    public enum AnalyticsEventsEnum
    {
        Startup,
        Hardware,
    }
}

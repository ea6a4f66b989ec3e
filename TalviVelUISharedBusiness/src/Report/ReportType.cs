/*
 * Report kinds. Undefined is 0 and the default; DailyStatusReport is 1.
 */
namespace TalviVel.UI.Shared.Business.Report
{
    public enum ReportType
    {
        Undefined  = 0,
        DailyStatusReport
    }

}

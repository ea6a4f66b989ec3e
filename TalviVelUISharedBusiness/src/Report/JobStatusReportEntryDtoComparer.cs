/*
 * Orders job status report entries for display, most urgent first. A private helper turns each
 * entry's current and most recent event type strings into positions in a fixed priority list.
 * Compare then tests, in order, agent offline state, the most recent event's bucket, the current
 * event's priority, and whether a completed job also completed most recently. Ties fall back to
 * company, agent and job names.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Report
{
    internal class JobStatusReportEntryDtoComparer : IComparer<JobStatusReportEntryDto>
    {
        private class JobStatusReportSortingHelper
        {
            /// <summary>
            /// The order of this list must match EventSeverityIndex member for member, because a
            /// found position is cast straight to that enum.
            /// </summary>
            private readonly List<string> eventTypesPrioritized;

            public enum EventSeverityIndex
            {
                OFFLINE,
                FAILED,
                NO_FILES,
                LICENSE_LIMIT,
                MISSED,
                CANCELLED,
                COMPLETED_WITH_ERRORS,
                COMPLETED_WITH_WARNINGS,
                DEFERRED,
                SCHEDULE_DISABLED,
                COMPLETED, 
                NONE
            }

            public enum MostRecentEventSeverityIndex
            {
                UNPROTECTED,
                COMPLETED_WITH_ISSUES,
                NONE
            }

            public JobStatusReportSortingHelper(JobStatusReportEntryDto jobStatusReportEntryDto)
            {
                eventTypesPrioritized = new List<string> 
                { 
                    EventType.OfflineKey,
                    JobStatusResults.JOB_STATUS_FAILED.ToString(),
                    JobStatusResults.JOB_STATUS_NO_FILES.ToString(),
                    JobStatusResults.JOB_STATUS_LIMIT_REACHED.ToString(),
                    JobStatusResults.JOB_STATUS_MISSED.ToString(),
                    JobStatusResults.JOB_STATUS_CANCELLED.ToString(),
                    JobStatusResults.JOB_STATUS_COMPLETED_WITH_ERRORS.ToString(),
                    JobStatusResults.JOB_STATUS_COMPLETED_WITH_WARNINGS.ToString(),
                    JobStatusResults.JOB_STATUS_DEFERRED.ToString(),
                    EventType.ScheduleDisabledKey,
                    JobStatusResults.JOB_STATUS_COMPLETED.ToString()
                };

                // Event types not in the list map to NONE, the lowest priority.
                EventSeverity = GetEventTypeSeverity(jobStatusReportEntryDto.EventType);
                var mostRecentEventSeverity = GetEventTypeSeverity(jobStatusReportEntryDto.MostRecentEventType);

                // Only this flag separates a most recent COMPLETED from the other events that
                // share the NONE bucket.
                EventIsCompletedAndJobIsProtected = EventSeverity == EventSeverityIndex.COMPLETED
                                                    && mostRecentEventSeverity == EventSeverityIndex.COMPLETED;
                
                AgentIsOffline = EventSeverity == EventSeverityIndex.OFFLINE;
    
                // Collapses the most recent event into three buckets. OFFLINE through MISSED count
                // as UNPROTECTED, and CANCELLED and COMPLETED_WITH_ERRORS count as
                // COMPLETED_WITH_ISSUES. Everything else, including COMPLETED, warnings, deferred
                // and unknown types, counts as NONE.
                switch (mostRecentEventSeverity)
                {
                    case EventSeverityIndex.OFFLINE:
                    case EventSeverityIndex.FAILED:
                    case EventSeverityIndex.NO_FILES:
                    case EventSeverityIndex.LICENSE_LIMIT:
                    case EventSeverityIndex.MISSED:
                        MostRecentEventSeverity = MostRecentEventSeverityIndex.UNPROTECTED;
                        break;
                    case EventSeverityIndex.CANCELLED:
                    case EventSeverityIndex.COMPLETED_WITH_ERRORS:
                        MostRecentEventSeverity = MostRecentEventSeverityIndex.COMPLETED_WITH_ISSUES;
                        break;
                    default:
                        MostRecentEventSeverity = MostRecentEventSeverityIndex.NONE;
                        break;
                }
            }

            public EventSeverityIndex EventSeverity { get; private set; }

            public MostRecentEventSeverityIndex MostRecentEventSeverity { get; private set; }

            public bool EventIsCompletedAndJobIsProtected { get; private set; }

            public bool AgentIsOffline { get; private set; }

            private EventSeverityIndex GetEventTypeSeverity(string eventType)
            {
                // For example, the failed status string is at position 1 and becomes FAILED; a
                // string not present gives -1 and becomes NONE.
                int index = eventTypesPrioritized.IndexOf(eventType);

                if (index != -1)
                    return (EventSeverityIndex)index;

                return EventSeverityIndex.NONE;
            }
        }

        public int Compare(JobStatusReportEntryDto x, JobStatusReportEntryDto y)
        {
            // Both helpers are rebuilt on every call, so each comparison builds the priority list
            // twice.
            var xSortingHelper = new JobStatusReportSortingHelper(x);
            var ySortingHelper = new JobStatusReportSortingHelper(y);
            
            // Offline entries sort before online ones: x offline and y online gives -1.
            if (xSortingHelper.AgentIsOffline != ySortingHelper.AgentIsOffline)
            {
                if (xSortingHelper.AgentIsOffline == false)
                {
                    return 1;
                }

                return -1;
            }

            // Smaller enum values mean more urgent, so ascending order puts UNPROTECTED before
            // COMPLETED_WITH_ISSUES before NONE. For example, x with current FAILED and most
            // recent COMPLETED lands in NONE. Meanwhile y with current COMPLETED and most recent
            // MISSED lands in UNPROTECTED. So 1 is returned and y comes first, even though x's
            // current event is worse.
            if (xSortingHelper.MostRecentEventSeverity != ySortingHelper.MostRecentEventSeverity)
            {
                if (xSortingHelper.MostRecentEventSeverity < ySortingHelper.MostRecentEventSeverity)
                {
                    return -1;
                }

                return 1;
            }

            if (xSortingHelper.EventSeverity != ySortingHelper.EventSeverity)
            {
                if (xSortingHelper.EventSeverity < ySortingHelper.EventSeverity)
                {
                    return -1;
                }

                return 1;
            }

            // With equal buckets and priorities, the entry whose current and most recent events
            // are both COMPLETED sorts first.
            if (xSortingHelper.EventIsCompletedAndJobIsProtected != ySortingHelper.EventIsCompletedAndJobIsProtected)
            {
                if (xSortingHelper.EventIsCompletedAndJobIsProtected == false)
                {
                    return 1;
                }

                return -1;
            }

            // Names are checked for equality with != but ordered with string.Compare, which is
            // culture-sensitive and places null before any string.
            if (x.CompanyName != y.CompanyName)
            {
                return string.Compare(x.CompanyName, y.CompanyName);
            }

            if (x.AgentName != y.AgentName)
            {
                return string.Compare(x.AgentName, y.AgentName);
            }

            if (x.JobName != y.JobName)
            {
                return string.Compare(x.JobName, y.JobName);
            }

            return 0;
        }
    }
}

// Stand-in for UnityEngine.Analytics (Unity Analytics): a custom event is written to the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// This stub only logs the event and returns Ok, whereas Unity Analytics queues the event
        /// to send to its service.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parameters = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics event: " + customEventName + " {" + parameters + "}");
            return AnalyticsResult.Ok;
        }
    }

    public static class AnalyticsSessionInfo
    {
        private static readonly string id = Guid.NewGuid().ToString("N");

        public static string userId { get { return id; } }
    }

    public enum AnalyticsResult
    {
        Ok
    }
}

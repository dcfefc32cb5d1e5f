// Stand-in for the analytics service that the project's AnalyticsWrapper hands its events to:
// each event is printed on one line with its parameters.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, InvalidData }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
            {
                Debug.Log("Analytics: event without a name dropped");
                return AnalyticsResult.InvalidData;
            }
            IEnumerable<string> parameters = eventData == null
                ? Enumerable.Empty<string>()
                : eventData.Select(p => string.Format(CultureInfo.InvariantCulture, "{0}={1}", p.Key, p.Value));
            Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", parameters) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

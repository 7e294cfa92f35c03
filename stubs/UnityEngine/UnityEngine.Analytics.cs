// Stand-in for Unity Analytics (UnityEngine.Analytics), which can't be had here: an event is printed
// with its data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics event '" + customEventName + "': " + string.Join(", ", eventData.Select(pair => pair.Key + " = " + pair.Value)));
        }
    }
}

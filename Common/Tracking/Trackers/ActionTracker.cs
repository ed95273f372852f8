/*
 * Implements the tracker by writing each action's method name and the plugin name to the trace
 * listeners, under one category.
 */
using System.Diagnostics;
using Common.Tracking.Interfaces;

namespace Common.Tracking.Trackers
{
    public class ActionTracker : IActionTracker
    {
        public void PurchaseOpen(string pluginName)
        {
            Track(nameof(PurchaseOpen), pluginName);
        }

        public void WebViewLaunchSucces(string pluginName)
        {
            Track(nameof(WebViewLaunchSucces), pluginName);
        }

        private static void Track(string action, string pluginName)
        {
            // For PurchaseOpen with plugin Editor, this writes ActionTracker: PurchaseOpen:
            // Editor.
            Trace.WriteLine($"{action}: {pluginName}", "ActionTracker");
        }
    }
}

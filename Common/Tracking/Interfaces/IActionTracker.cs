/*
 * Declares two tracked actions, each reported with a plugin name.
 */
namespace Common.Tracking.Interfaces
{
    public interface IActionTracker
    {
        void PurchaseOpen(string pluginName);
        void WebViewLaunchSucces(string pluginName);
    }
}

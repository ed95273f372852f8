/*
 * Gives the running application's display name, and restarts the application by launching the
 * entry assembly again before shutting WPF down.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Common.Infrastructure.Tools
{
    public static class AppTools
    {
        public static string GetName()
        {
            var assembly = Assembly.GetEntryAssembly();
            var product = assembly?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
            // The product attribute wins. An empty or missing product falls back to the assembly
            // name, and with no entry assembly the result is null.
            return string.IsNullOrEmpty(product) ? assembly?.GetName().Name : product;
        }

        public static void Restart()
        {
            Process.Start(Assembly.GetEntryAssembly().Location);
            Application.Current.Shutdown();
        }
    }
}

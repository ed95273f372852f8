using System;
using System.Windows;
using Common.Licensing.Models;

namespace Example
{
    /// <summary>The host's part: an application and its main window, run only when the licensing library allows.</summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var mainWindow = new Window {Title = "Example"};
            application.MainWindow = mainWindow;

            if (LicensingModel.Instance.Start("Example"))
            {
                application.Run(mainWindow);
            }
        }
    }
}

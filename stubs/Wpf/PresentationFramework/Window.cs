// Stand-in for WPF's Window and IStyleConnector, for the tests only (see PresentationFramework.csproj).
namespace System.Windows
{
    public class Window
    {
        public void Close()
        {
        }
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

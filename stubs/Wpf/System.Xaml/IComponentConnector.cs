// Stand-in for System.Xaml's IComponentConnector, for the tests only (see System.Xaml.csproj).
namespace System.Windows.Markup
{
    public interface IComponentConnector
    {
        void Connect(int connectionId, object target);
        void InitializeComponent();
    }
}

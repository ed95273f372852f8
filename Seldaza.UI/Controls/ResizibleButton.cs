/*
 * Adds nothing to WPF's Button; it only gives the type its own name.
 */
using System.Windows.Controls;

namespace Seldaza.UI.Controls
{
    public class ResizibleButton : Button
    {
    }
}

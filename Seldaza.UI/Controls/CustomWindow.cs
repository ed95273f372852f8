/*
 * Adds nothing to WPF's Window; it only gives the type its own name.
 */
using System.Windows;

namespace Seldaza.UI.Controls
{
    public class CustomWindow : Window
    {
    }
}

/*
 * Builds a modal WPF window in code with a message and one or two buttons, then shows it. Each
 * button's click handler stores its answer in the window's Tag and closes the window. Show reads
 * the Tag once ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common.MessageDialog
{
    public static class MessageDialogBox
    {
        /// <summary>Shows a modal message; the yes button answers Yes, the no button No, closing the window None.</summary>
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton buttons, Window owner,
            string yesText, string noText)
        {
            var window = new Window
            {
                Title = caption,
                Owner = owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };

            var buttonPanel = new StackPanel {Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right};
            buttonPanel.Children.Add(CreateButton(window, yesText, MessageBoxResult.Yes));
            // Every value other than OK adds the no button. So OKCancel and YesNoCancel also get
            // exactly the yes and no buttons, and yesText labels the first button even for OK.
            if (buttons != MessageBoxButton.OK)
            {
                buttonPanel.Children.Add(CreateButton(window, noText, MessageBoxResult.No));
            }

            var content = new StackPanel {Margin = new Thickness(20)};
            // MaxWidth with wrapping keeps long text from widening a window that sizes itself to
            // its content.
            content.Children.Add(new TextBlock {Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(0, 0, 0, 20)});
            content.Children.Add(buttonPanel);
            window.Content = content;

            window.ShowDialog();
            // Closing from the title bar leaves Tag unset, so the pattern fails and None is
            // returned.
            return window.Tag is MessageBoxResult result ? result : MessageBoxResult.None;
        }

        private static Button CreateButton(Window window, string text, MessageBoxResult answer)
        {
            var button = new Button {Content = text, MinWidth = 80, Margin = new Thickness(10, 0, 0, 0)};
            button.Click += (sender, e) =>
            {
                // Tag is set before Close, so the answer is in place when ShowDialog returns in
                // Show.
                window.Tag = answer;
                window.Close();
            };
            return button;
        }
    }
}

/*
 * Code-behind for the activation window: it creates its view model and fades between the start
 * panel, the activation panel and the free-launch panel. The four animations are built once and
 * shared. Each switch attaches a handler to the shared fade-out's Completed event, fades the
 * outgoing elements and resizes lemurImage. That handler then fades in the incoming elements and
 * detaches itself. The constructor ends with the switch to the start panel, and the back button
 * returns there.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Seldaza.UI.Helpers;
using Common.Licensing.ViewModels;
using System.Windows.Threading;

namespace Common.Licensing.Views
{
    /// <summary>
    /// Interaction logic for ActivationView.xaml
    /// </summary>
    public partial class ActivationView
    {
        /// <summary>
        /// Shared across all panel switches, so one instance drives every fade in a given
        /// direction. The image pair animates lemurImage's width instead of opacity.
        /// </summary>
        private DoubleAnimation _fadeInAnimation;
        private DoubleAnimation _fadeOutAnimation;
        private DoubleAnimation _imageIncrease;
        private DoubleAnimation _imageDecrease;
        public ActivationView()
        {
            InitializeComponent();
            LoadDataContext();
            // Built before OnStart runs, because OnStart subscribes to _fadeOutAnimation and
            // starts it.
            _fadeOutAnimation = AnimationTools.GetAnimation(0, 300);
            _fadeInAnimation = AnimationTools.GetAnimation(1, 300);
            _imageIncrease = AnimationTools.GetAnimation(120, 300);
            _imageDecrease = AnimationTools.GetAnimation(70, 300);
            OnStart();
        }

        private void LoadDataContext()
        {
            DataContext = new ActivationViewModel();
        }

        /// <summary>
        /// ShowLogin has just hidden the main window, so this window takes the focus.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Only a left-button press starts DragMove, which moves the window while the button stays
        /// down.
        /// </summary>
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void OnActivate(object sender, RoutedEventArgs e)
        {
            OnActivate();
        }

        private void OnBack(object sender, RoutedEventArgs e)
        {
            OnStart();
        }

        /// <summary>
        /// The sender must be a Button whose Tag holds a bool, or the cast throws. True closes the
        /// window, and false moves to the free-launch panel.
        /// </summary>
        private void OnFreeLaunch(object sender, RoutedEventArgs e)
        {
            if ((bool)((System.Windows.Controls.Button)sender).Tag)
            {
                Close();
            }
            else
            {
                OnFreeLaunch();
            }
        }

        private void OnActivate()
        {
            // Attached before BeginAnimation because the running animation takes its Completed
            // handlers when it starts. Attaching later would leave the activation panel hidden.
            _fadeOutAnimation.Completed += ActivationViewShown;
            // Runs the animation starts on the window's dispatcher at Render priority and waits
            // for the call to finish.
            Dispatcher.Invoke(() => {
                startView.BeginAnimation(OpacityProperty, _fadeOutAnimation);
                lemurImage.BeginAnimation(WidthProperty, _imageDecrease);
            }, DispatcherPriority.Render);
        }

        private void ActivationViewShown(object sender, EventArgs e)
        {
            activationView.BeginAnimation(OpacityProperty, _fadeInAnimation);
            backButton.BeginAnimation(OpacityProperty, _fadeInAnimation);
            // Detaching here stops later fade-outs, such as the one started by OnBack, from
            // bringing the activation panel back.
            _fadeOutAnimation.Completed -= ActivationViewShown;
        }

        private void OnStart()
        {
            // Same pattern as OnActivate: subscribe first, then fade activationView,
            // freeLaunchView and backButton out while the image grows.
            _fadeOutAnimation.Completed += StartViewShown;
            Dispatcher.Invoke(() => {
                activationView.BeginAnimation(OpacityProperty, _fadeOutAnimation);
                freeLaunchView.BeginAnimation(OpacityProperty, _fadeOutAnimation);
                backButton.BeginAnimation(OpacityProperty, _fadeOutAnimation);
                lemurImage.BeginAnimation(WidthProperty, _imageIncrease);
            }, DispatcherPriority.Render);
        }

        private void StartViewShown(object sender, EventArgs e)
        {
            startView.BeginAnimation(OpacityProperty, _fadeInAnimation);
            _fadeOutAnimation.Completed -= StartViewShown;
        }

        private void OnFreeLaunch()
        {
            // Mirrors OnActivate, but its handler reveals freeLaunchView instead of
            // activationView.
            _fadeOutAnimation.Completed += FreeLaunchViewShown;
            Dispatcher.Invoke(() => {
                startView.BeginAnimation(OpacityProperty, _fadeOutAnimation);
                lemurImage.BeginAnimation(WidthProperty, _imageDecrease);
            }, DispatcherPriority.Render);
        }

        private void FreeLaunchViewShown(object sender, EventArgs e)
        {
            freeLaunchView.BeginAnimation(OpacityProperty, _fadeInAnimation);
            backButton.BeginAnimation(OpacityProperty, _fadeInAnimation);
            // Detached for the same reason as in ActivationViewShown, so only this switch reveals
            // the free-launch panel.
            _fadeOutAnimation.Completed -= FreeLaunchViewShown;
        }
    }
}

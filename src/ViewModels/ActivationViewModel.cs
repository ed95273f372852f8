/*
 * Backs the licence activation window. On construction it fills the title strings from the
 * application name and the current edition, checks the email already held by the licensing model
 * and loads loader settings. The view binds to the properties and three commands. Activation and
 * free launch both go through the shared licensing model and report failure by setting
 * IsFailedVisible, while buying is passed straight on to the model. Every writable property raises
 * change notification only when its new value differs from the stored one.
 */
using Common.Infrastructure.ImageLogics;
using Common.Infrastructure.Enums;
using Common.Licensing.Helpers;
using Common.Licensing.Models;
using Common.Infrastructure.Tools;
using Common.Localization;
using Common.MVVM;
using Prism.Commands;
using Common.Plugin.Helpers;

namespace Common.Licensing.ViewModels
{
    public class ActivationViewModel : ObservableItem
    {
        /// <summary>
        /// Taken from LicensingModel.Instance in the constructor, and every command handler routes
        /// through it.
        /// </summary>
        private readonly LicensingModel _licensingModel;
        private bool _isFailedVisible;
        private bool _isFirstFreeLaunch;
        private string _code;
        private string _email;
        private string _appName;
        private string _activateTitle;
        private string _buyTitle;
        private string _orBuyTitle;
        private string _errorMessage;
        private readonly LoaderSettings _settings = new LoaderSettings();

        public ActivationViewModel()
        {
            _licensingModel = LicensingModel.Instance;
            AppName = AppTools.GetName();
            // AppName must be set first because this title reads it; for an app named X the result
            // is the translated word, a space, then X.
            ActivateTitle = $"{"Activate".Translate()} {AppName}";
            // Only the Express edition gets the Express wording; any other edition value falls
            // through to the else branch.
            if (ApplicationState.Instance.CurrentVersion == ApplicationVersion.Express)
            {
                BuyTitle = "Buy Seldaza 3 Express".Translate();
                OrBuyTitle = "Or Buy Seldaza 3 Express".Translate();
                Welcome = "Welcome to Seldaza 3 Express".Translate();
            }
            else
            {
                BuyTitle = "Buy Seldaza 3".Translate();
                OrBuyTitle = "Or Buy Seldaza 3".Translate();
                Welcome = "Welcome to Seldaza 3".Translate();
            }
            // True only when the email already stored in the licensing model passes
            // ValidationHelper.IsValidEmail.
            IsFirstFreeLaunch = ValidationHelper.IsValidEmail(_licensingModel.Email);
            _settings.Load();
        }

        /// <summary>
        /// Get-only, so it is assigned once in the constructor and never raises change
        /// notification.
        /// </summary>
        public string Welcome { get; }

        public bool IsFailedVisible
        {
            get { return _isFailedVisible; }
            set { if (value != _isFailedVisible) { _isFailedVisible = value; RaisePropertyChanged(() => IsFailedVisible); } }
        }

        public bool IsFirstFreeLaunch
        {
            get { return _isFirstFreeLaunch; }
            set { if (value != _isFirstFreeLaunch) { _isFirstFreeLaunch = value; RaisePropertyChanged(() => IsFirstFreeLaunch); } }
        }

        public string OrBuyTitle
        {
            get { return _orBuyTitle; }
            set { if (value != _orBuyTitle) { _orBuyTitle = value; RaisePropertyChanged(() => OrBuyTitle); } }
        }

        public string BuyTitle
        {
            get { return _buyTitle; }
            set { if (value != _buyTitle) { _buyTitle = value; RaisePropertyChanged(() => BuyTitle); } }
        }

        public string ActivateTitle
        {
            get { return _activateTitle; }
            set { if (value != _activateTitle) { _activateTitle = value; RaisePropertyChanged(() => ActivateTitle); } }
        }

        public string AppName
        {
            get { return _appName; }
            set { if (value != _appName) { _appName = value; RaisePropertyChanged(() => AppName); } }
        }

        public string Code
        {
            get { return _code; }
            set { if (value != _code) { _code = value; RaisePropertyChanged(() => Code); } }
        }

        public string Email
        {
            get { return _email; }
            set { if (value != _email) { _email = value; RaisePropertyChanged(() => Email); } }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { if (value != _errorMessage) { _errorMessage = value; RaisePropertyChanged(() => ErrorMessage); } }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand, so a binding that re-reads the property gets a
        /// different instance. None of the three commands supplies a can-execute check, so they are
        /// always enabled.
        /// </summary>
        public DelegateCommand BuyCommand
        {
            get { return new DelegateCommand(OnBuy); }
        }

        public DelegateCommand ActivateCommand
        {
            get { return new DelegateCommand(OnActivate); }
        }

        /// <summary>
        /// The command parameter is the email passed to the free-launch request, so the view has to
        /// supply it as the CommandParameter.
        /// </summary>
        public DelegateCommand<string> FreeLaunchCommand
        {
            get { return new DelegateCommand<string>(OnFreeLaunch); }
        }

        private async void OnActivate()
        {
            // Reset first so that a repeated failure still moves the flag from false to true and
            // raises a fresh change notification.
            IsFailedVisible = false;
            var errorMessage = await _licensingModel.Login(Code, Email);
            // Login reports success as a null or empty string. Any other text is treated as the
            // error: a returned message such as "Invalid code" becomes ErrorMessage and turns
            // IsFailedVisible on.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ErrorMessage = errorMessage;
                IsFailedVisible = true;
            }
        }

        private void OnBuy()
        {
            _licensingModel.BuyFromActivation();
        }

        private async void OnFreeLaunch(string email)
        {
            IsFailedVisible = false;
            // A false result only shows the failure state. ErrorMessage is left as it was, so text
            // from an earlier failed activation stays in place.
            if (!await _licensingModel.SetFreeLaunchEmail(email))
            {
                IsFailedVisible = true;
            }
        }
    }
}

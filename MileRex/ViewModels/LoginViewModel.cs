/*
 * Start page view model. Login checks the fields, asks the service for a token and uses it to fill
 * the session's config, sample and server list. On success it saves the credentials, shows the
 * tray and opens Home. On failure it sets Message to a resource key and stays on the page.
 */
using MileRex.Commands;
using MileRex.Models;
using MileRex.Navigation;
using MileRex.Properties;
using MileRex.TrayMenu;
using MileRex.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace MileRex.ViewModels
{
    /// <summary>
    /// The start page. A login fills the session from the service, saves the credentials and opens
    /// Home; Message holds the resource key of what went wrong.
    /// </summary>
    internal class LoginViewModel : ViewModelBase
    {
        readonly CommonData _commonData;
        readonly INavigationService _homePage;

        /// <summary>
        /// Prefilled from the saved login, so both the page and App's automatic login start with
        /// the last credentials used.
        /// </summary>
        public string Email { get; set; } = Settings.Default.Login;
        public string Password { get; set; } = Settings.Default.Password;

        string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        public ICommand LoginCommand { get; }

        internal LoginViewModel(CommonData commonData, INavigationService homePage)
        {
            _commonData = commonData;
            _homePage = homePage;
            LoginCommand = new DelegateCommand(Login);
        }

        internal void Login()
        {
            // An empty email or password stops before any request is made.
            if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
            {
                Message = "emptyFieldsContent";
                return;
            }
            var result = RequestUtils.Login(Email, Password);
            // Null means the service refused the login or the call failed. Nothing is stored and
            // Home is not opened.
            if (result == null)
            {
                Message = "wrongLoginContent";
                return;
            }
            _commonData.JsonLoginResult = result;
            // Each call uses the fresh token, and any of them can come back null when its call
            // fails.
            _commonData.ApiModel = RequestUtils.GetRequestFromToken<JsonApiModel>(result.AccessToken, "config");
            _commonData.Sample = RequestUtils.GetRequestFromToken<JsonSampleConfig>(result.AccessToken, "sample");
            _commonData.ServerCollections = RequestUtils.GetRequestFromToken<List<JsonAdress>>(result.AccessToken, "servers");
            // This stays null when the server list failed or is empty.
            _commonData.SelectedServer = _commonData.ServerCollections?.FirstOrDefault();

            // The credentials and token are saved only after a successful login. This is what lets
            // App log in on its own at the next start.
            Settings.Default.Login = Email;
            Settings.Default.Password = Password;
            Settings.Default.LoginToken = result.AccessToken;
            Settings.Default.Save();
            // The tray appears only once the user is logged in.
            Tray.SetVisible(true);
            _homePage.Navigate();
        }
    }
}

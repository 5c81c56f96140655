/*
 * Holds the shared, bindable state for the views: login and user info, servers, language, theme,
 * connection status and traffic figures. ChangeConnectedStatus toggles IsConnect. On connect it
 * starts the VPN model's process from ApiModel.Config, SelectedServer and Sample, then runs
 * CheckConnectStatusAsync on the thread pool. That loop waits for the adapter, then every 10
 * seconds refreshes IpInfo and the traffic counters through DriverAlive. The licence properties
 * read _userInfo, so GetUserInfo must have loaded it first. The language and theme setters update
 * the tray, so Tray.GetTray must have run before them.
 */
using LorraTia.Utils;
using Newtonsoft.Json;
using RestSharp;
using MileRex.Models.Proccess;
using MileRex.Navigation;
using MileRex.Properties;
using MileRex.Resource;
using MileRex.TrayMenu;
using MileRex.Utils;
using MileRex.ViewModels;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace MileRex.Models
{
    internal class CommonData : ViewModelBase
    {
        bool _isConnect;
        public bool IsConnect
        {
            get => _isConnect;
            set
            {
                _isConnect = value;
                OnPropertyChanged(nameof(IsConnect));
            }
        }
        string _ipInfo;
        public string IpInfo
        {
            get => _ipInfo;
            set
            {
                _ipInfo = value;
                OnPropertyChanged(nameof(IpInfo));
            }
        }
        public List<JsonAdress> ServerCollections { get; set; }

        JsonAdress _selectedServer;
        public JsonAdress SelectedServer
        {
            get => _selectedServer;
            set
            {
                // A null value keeps the current server, but ConnectedStatusChanged still runs. So
                // even assigning null while connected drops the connection; Dispose relies on
                // this.
                _selectedServer = value ?? _selectedServer;
                ConnectedStatusChanged();
                OnPropertyChanged(nameof(SelectedServer));
            }
        }

        public JsonApiModel ApiModel { get; set; }

        public JsonLoginResult JsonLoginResult { get; set; }

        LanguageModel _language;
        public LanguageModel Language
        {
            get => _language;
            set
            {
                // A null language is ignored entirely, with no save and no notification.
                if (value != null)
                {
                    _language = value;
                    // The setting is saved, then the dictionary of the saved code is loaded.
                    Settings.Default.Language = value.Location;
                    Settings.Default.Save();
                    LanguageResourceUtils.SetLanguageDictionary(Settings.Default.Language);
                    Tray.SetLanguage(IsConnect);
                    OnPropertyChanged(nameof(Language));
                }
            }
        }

        bool _isBlackTheme;
        public bool IsBlackTheme
        {
            get => _isBlackTheme;

            set
            {
                _isBlackTheme = value;
                Settings.Default.BlackTheme = value;
                Settings.Default.Save();
                ThemeResourceUtils.SetThemeDictionary();
                Tray.SetTheme(IsBlackTheme);
                OnPropertyChanged(nameof(IsBlackTheme));
            }
        }

        StatusConnection _statusConnection;
        public StatusConnection StatusConnection
        {
            get => _statusConnection;
            set
            {
                _statusConnection = value;
                OnPropertyChanged(nameof(StatusConnection));
            }
        }

        string _uploaded;
        public string Uploaded
        {
            get => _uploaded;
            set
            {
                _uploaded = value;
                OnPropertyChanged(nameof(Uploaded));
            }
        }
        string _downloaded;
        public string Downloaded
        {
            get => _downloaded;
            set
            {
                _downloaded = value;
                OnPropertyChanged(nameof(Downloaded));
            }
        }

        /// <summary>
        /// This is read from the appSettings on every get and is null when the "Version" key is
        /// absent.
        /// </summary>
        public string Version => ConfigurationManager.AppSettings["Version"];

        UserInfo _userInfo;
        public string GetExpires
        {
            get
            {
                var culture = new System.Globalization.CultureInfo(GetCultureInfo());

                // The user's own expiry wins over the config expiry when it is non-empty. The "m"
                // format gives the culture's month-day pattern, followed by the year, all in
                // parentheses.
                var date = string.IsNullOrEmpty(_userInfo.Expires) ? ApiModel.Config.Expires : _userInfo.Expires;
                return $"({Convert.ToDateTime(date).ToString("m", culture)} {Convert.ToDateTime(date).Year})";
            }
        }
        public int GetDays
        {
            get
            {
                var date = string.IsNullOrEmpty(_userInfo.Expires) ? ApiModel.Config.Expires : _userInfo.Expires;
                // The user's flag is parsed with Convert.ToBoolean, so it must read "True" or
                // "False" in any case; other text throws FormatException.
                var isValid = string.IsNullOrEmpty(_userInfo.IsValid) ? ApiModel.Config.IsValid : Convert.ToBoolean(_userInfo.IsValid);

                if (!isValid)
                    return 0;

                // TimeSpan.Days truncates toward zero. For example, 36 hours left gives 1, and 20
                // hours left gives 0.
                return (Convert.ToDateTime(date) - DateTime.Now).Days;
            }
        }
        public string CheckStatus
        {
            get
            {
                // The status is "Trial" when the user has no flag of their own but the config is
                // valid. It is "True" whenever the user has any flag, whatever its value, and
                // "False" otherwise.
                if (string.IsNullOrEmpty(_userInfo.IsValid) && ApiModel.Config.IsValid)
                    return "Trial";
                else if (!string.IsNullOrEmpty(_userInfo.IsValid))
                    return "True";

                return "False";
            }
        }
        public bool IsValid
        {
            get
            {
                if (!string.IsNullOrEmpty(_userInfo.IsValid))
                    return Convert.ToBoolean(_userInfo.IsValid);

                return ApiModel.Config.IsValid;
            }
        }

        public JsonSampleConfig Sample { get; set; }

        INavigationService _homePage;

        internal CommonData(INavigationService homePage)
        {
            _homePage = homePage;
        }

        ~CommonData()
        {
            Dispose();
        }

        public ViewModelBase CurrentVm { get; set; }
        public bool IsLogin() => this.JsonLoginResult != null;
        /// <summary>
        /// The user info is fetched once per login through the access token and then cached. It
        /// returns null when nobody is logged in. Dispose clears the cache, so the next login
        /// fetches again.
        /// </summary>
        public UserInfo GetUserInfo()
        {
                if (_userInfo == null && this.JsonLoginResult != null)
                {
                    _userInfo = RequestUtils.GetRequestFromToken<UserInfo>(this.JsonLoginResult.AccessToken);
                }
                return _userInfo;
        }

        public void ChangeConnectedStatus()
        {
            IsConnect = !IsConnect;
            IpInfo = "...";
            if (IsConnect)
            {
                VpnSingleton.GetVpnModel(ApiModel.Config, SelectedServer, Sample.Sample).CreateAndStartProcess();
                // This is not awaited; the status loop runs on its own and stops once IsConnect
                // turns false.
                Task.Run(() => CheckConnectStatusAsync());
            }
            else
            {
                VpnSingleton.InvalidateVpnModel();
                StatusConnection = StatusConnection.Disconnect;
            }
            Uploaded = Downloaded = "";
            // Nulling the baselines makes the next DriverAlive take fresh ones, so the counters
            // show only this connection's traffic.
            _uploadStart = _downloadStart = null;

            Tray.SetConnectStatus(IsConnect);
        }

        async void CheckConnectStatusAsync()
        {
            IpInfo = "...";
            StatusConnection = StatusConnection.Connecting;
            // Busy-waits without delay until the adapter is up, or until the user disconnects.
            do { } while (!DriverAlive() && IsConnect);

            VpnSingleton.RemovePostStart();

            // Each pass calls DriverAlive, which also refreshes Uploaded and Downloaded.
            while (DriverAlive() && IsConnect)
            {
                // When the address lookup yields no Ip, the selected server's Fqdn is shown
                // instead.
                IpInfo = RequestUtils.GetIpWithoutAPI("https://icanhazip.com/").Ip ?? SelectedServer.Fqdn;
                StatusConnection = StatusConnection.Connected;
                await Task.Delay(10000);
            }
            // This branch is reached when the adapter went down while the user stayed connected.
            // IsConnect is set to false, then ChangeConnectedStatus flips it back to true, so the
            // connection is restarted.
            if (IsConnect)
            {
                IsConnect = false;
                StatusConnection = StatusConnection.Disconnect;
                ChangeConnectedStatus();
            }
        }

        /// <summary>
        /// These are the byte counts at connect time; null means no baseline has been taken yet.
        /// </summary>
        long? _uploadStart, _downloadStart;
        /// <summary>
        /// The adapter is found by a substring of its name, so the first up interface whose name
        /// contains the driver name counts. As a side effect, it sets the traffic strings relative
        /// to the baselines.
        /// </summary>
        bool DriverAlive()
        {
            if (NetworkInterface.GetIsNetworkAvailable())
                foreach (NetworkInterface network in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (network.Name.Contains(StringResource.AppDriverName) && network.OperationalStatus == OperationalStatus.Up)
                    {
                        if (_uploadStart == null)
                        {
                            _uploadStart = network.GetIPv4Statistics().BytesSent;
                            _downloadStart = network.GetIPv4Statistics().BytesReceived;
                        }

                        Uploaded = Format(network.GetIPv4Statistics().BytesSent - (long)_uploadStart);
                        Downloaded = Format(network.GetIPv4Statistics().BytesReceived - (long)_downloadStart);
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// This is called on every server change. If connected, it tears the VPN down and marks the
        /// state disconnected without restarting it.
        /// </summary>
        void ConnectedStatusChanged()
        {
            if (SelectedServer != null && IsConnect)
            {
                StatusConnection = StatusConnection.Disconnect;
                VpnSingleton.InvalidateVpnModel();
                IsConnect = false;
            }
        }

        /// <summary>
        /// The division is integral, so fractions are dropped. For example, 1536 becomes 1 and
        /// gives "1 Kb", and 1023 stays "1023 B". Values of 1024 Tb and above stay in Tb.
        /// </summary>
        string Format(long len)
        {
            string[] sizes = { "B", "Kb", "Mb", "Gb", "Tb" };
            int order = 0;

            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }

            return string.Format("{0:0.##} {1}", len, sizes[order]);
        }

        /// <summary>
        /// This clears the saved credentials and the token, resets this object and returns to the
        /// start page. It also hides the tray's connect and logout items.
        /// </summary>
        public async Task Logout()
        {
            VpnSingleton.InvalidateVpnModel();
            Settings.Default.Login = "";
            Settings.Default.Password = "";
            Settings.Default.LoginToken = "";
            Settings.Default.Save();
            Dispose();
            _homePage.Navigate();
            Tray.SetVisible(false);
        }

        public void RedirectOnStartPage()
        {
            _homePage.Navigate();
        }

        /// <summary>
        /// Setting SelectedServer to null runs ConnectedStatusChanged, so an active connection is
        /// dropped before ApiModel is cleared.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ServerCollections = null;
            SelectedServer = null;
            ApiModel = null;
            this.JsonLoginResult = null;
            _userInfo = null;
            VpnSingleton.InvalidateVpnModel();
        }

        string GetCultureInfo()
        {
            // Maps the app language code to a culture name. For example "DE" becomes "de-DE". EN,
            // UA and CZ need special cases because they differ from their ISO codes.
            string cult = string.IsNullOrEmpty(Settings.Default.Language) ? "EN" : Settings.Default.Language;
            if (cult == "EN")
            {
                return "en-US";
            }
            else if (cult == "UA")
            {
                return "uk-UA";
            }
            else if (cult == "CZ")
            {
                return "cs-CZ";
            }
            else return cult.ToLower() + "-" + cult;
        }
    }
}

/*
 * Home page view model. Its commands connect, open Settings or log out through the shared session.
 * Load refreshes the user info and the subscription state each time the page is shown.
 */
using MileRex.Commands;
using MileRex.Models;
using MileRex.Navigation;
using System.Windows.Input;

namespace MileRex.ViewModels
{
    /// <summary>
    /// The user's subscription, the server list, the connection and its traffic.
    /// </summary>
    internal class HomeViewModel : ViewModelBase
    {
        public CommonData CommonData { get; }
        public UserInfo UserInfo { get; private set; }
        /// <summary>
        /// Falls back to the email when the nickname is empty. Both are null until Load fills
        /// UserInfo.
        /// </summary>
        public string UserName => string.IsNullOrEmpty(UserInfo?.NickName) ? UserInfo?.Email : UserInfo.NickName;

        public ICommand ConnectCommand { get; }
        public ICommand SettingsCommand { get; }
        public ICommand LogoutCommand { get; }

        internal HomeViewModel(CommonData commonData, INavigationService settingsPage)
        {
            CommonData = commonData;
            // Each press toggles the connection through the session.
            ConnectCommand = new DelegateCommand(commonData.ChangeConnectedStatus);
            SettingsCommand = new NavigateCommand(settingsPage);
            LogoutCommand = new DelegateCommand(async () => await commonData.Logout());
        }

        /// <summary>
        /// UserInfo's setter raises no change, so Load notifies the bound properties itself after
        /// reading the user info. It marks the connection SubscribeIsOver when the session reports
        /// the subscription as not valid.
        /// </summary>
        public override void Load()
        {
            UserInfo = CommonData.GetUserInfo();
            if (!CommonData.IsValid)
                CommonData.StatusConnection = StatusConnection.SubscribeIsOver;
            OnPropertyChanged(nameof(UserInfo));
            OnPropertyChanged(nameof(UserName));
            // The subscription's members of CommonData are read again.
            OnPropertyChanged(nameof(CommonData));
        }
    }
}

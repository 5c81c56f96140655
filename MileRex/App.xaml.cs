/*
 * Wires the application together at start and releases its state on exit. The three page
 * navigation services are created first. Each view model factory is a lambda that captures the
 * session and the other services, so Login, Home and Settings can point at one another. The saved
 * language and theme then go into the session. If a newer version exists and the updater starts,
 * this process shuts down. Otherwise the main window opens on the start page.
 */
using MileRex.Models;
using MileRex.Models.Proccess;
using MileRex.Navigation;
using MileRex.Properties;
using MileRex.Resource;
using MileRex.TrayMenu;
using MileRex.Utils;
using MileRex.ViewModels;
using System;
using System.Linq;
using System.Windows;

namespace MileRex
{
    /// <summary>
    /// Joins the pages, the session and the tray, applies the saved language and theme, creates the
    /// adapter, checks for an update and shows the start page.
    /// </summary>
    public partial class App : Application
    {
        CommonData _commonData;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var navigationModel = new NavigationModel();
            // Declared before the factories because the lambdas read these variables only when
            // they run, by which time both are assigned below.
            INavigationService homePage = null, settingsPage = null;
            _commonData = new CommonData(new NavigationService<LoginViewModel>(navigationModel, () => new LoginViewModel(_commonData, homePage)));
            homePage = new LayoutNavigationService<HomeViewModel>(navigationModel, () => new HomeViewModel(_commonData, settingsPage));
            settingsPage = new LayoutNavigationService<SettingsViewModel>(navigationModel, () => new SettingsViewModel(_commonData, homePage));

            Tray.GetTray(_commonData);
            // A saved value that matches no Location falls back to the first language listed.
            _commonData.Language = LanguageModel.GetLanguage().FirstOrDefault(o => o.Location == Settings.Default.Language) ?? LanguageModel.GetLanguage().First();
            _commonData.IsBlackTheme = Settings.Default.BlackTheme;
            new AdapterModel().CheckAdapter();

            var update = RequestUtils.GetRequest<JsonUpdate>(StringResource.Update);
            // Versions compare numerically, so 1.10 is newer than 1.9. The app ends only when
            // CreateAndStartProcess returns true; otherwise it carries on with the current
            // version. A null manifest skips the version parsing entirely.
            if (update != null && new Version(update.Version) > new Version(_commonData.Version)
                && new UpdatingModel().CreateAndStartProcess(StringResource.UpdateFileName + update.FileName, update.FileName))
            {
                Shutdown();
                return;
            }

            // The window subscribes to navigation changes in its constructor, so it must exist
            // before RedirectOnStartPage sets the first page.
            MainWindow = new MainWindow(navigationModel);
            _commonData.RedirectOnStartPage();
            MainWindow.Show();
            // A password is saved only after a successful login, so a non-empty one makes the
            // start page log in again at once. This relies on the start page being a
            // LoginViewModel.
            if (!string.IsNullOrEmpty(Settings.Default.Password))
                (navigationModel.CurrentViewModel as LoginViewModel).Login();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Tray.Dispose();
            _commonData.Dispose();
            base.OnExit(e);
        }
    }
}

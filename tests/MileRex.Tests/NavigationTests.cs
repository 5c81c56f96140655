/*
 * Checks that the start page is the login view model. It then checks that a layout navigation
 * service wraps its page in a LayoutViewModel sharing the same session.
 */
using MileRex.Commands;
using MileRex.Models;
using MileRex.Navigation;
using MileRex.ViewModels;
using Xunit;

namespace MileRex.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void PagesFollowTheirNavigationServices()
        {
            var navigationModel = new NavigationModel();
            var changes = 0;
            navigationModel.CurrentViewModelChanged += () => changes++;
            // Assigned null first so the login factory's lambda can capture the variable before
            // CommonData exists, as App does.
            CommonData commonData = null;
            commonData = new CommonData(new NavigationService<LoginViewModel>(navigationModel, () => new LoginViewModel(commonData, null)));
            var settingsPage = new LayoutNavigationService<SettingsViewModel>(navigationModel, () => new SettingsViewModel(commonData, null));

            commonData.RedirectOnStartPage();
            Assert.IsType<LoginViewModel>(navigationModel.CurrentViewModel);

            new NavigateCommand(settingsPage).Execute(null);
            var layout = Assert.IsType<LayoutViewModel>(navigationModel.CurrentViewModel);
            Assert.Same(commonData, Assert.IsType<SettingsViewModel>(layout.ContentViewModel).CommonData);
            // One change comes from the start page and one from Settings.
            Assert.Equal(2, changes);
        }
    }
}

/*
 * Settings page view model. It exposes the shared session for language and theme bindings, and its
 * HomeCommand returns to Home.
 */
using MileRex.Commands;
using MileRex.Models;
using MileRex.Navigation;
using System.Collections.Generic;
using System.Windows.Input;

namespace MileRex.ViewModels
{
    /// <summary>
    /// Language, theme and version; HomeCommand goes back to Home.
    /// </summary>
    internal class SettingsViewModel : ViewModelBase
    {
        public CommonData CommonData { get; }
        /// <summary>
        /// The list is rebuilt from LanguageModel.GetLanguage on each read.
        /// </summary>
        public IEnumerable<LanguageModel> Languages => LanguageModel.GetLanguage();
        public ICommand HomeCommand { get; }

        internal SettingsViewModel(CommonData commonData, INavigationService homePage)
        {
            CommonData = commonData;
            HomeCommand = new NavigateCommand(homePage);
        }
    }
}

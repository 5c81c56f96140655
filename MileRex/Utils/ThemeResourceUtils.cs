/*
 * Replaces the merged theme dictionary with the dark or the light one, chosen by the saved
 * setting.
 */
using MileRex.Properties;
using System;
using System.Linq;
using System.Windows;

namespace MileRex.Utils
{
    /// <summary>
    /// Swaps the light or dark theme dictionary by Settings.Default.BlackTheme.
    /// </summary>
    internal static class ThemeResourceUtils
    {
        public static void SetThemeDictionary()
        {
            var dict = new ResourceDictionary();
            dict.Source = new Uri(Settings.Default.BlackTheme ? "..\\Resource\\Themes\\DarkTheme.xaml" : "..\\Resource\\Themes\\LightTheme.xaml", UriKind.Relative);

            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            // The current theme is found by its folder in the Source path and removed before the
            // new one is added, so only one theme stays merged.
            mergedDictionaries.Remove(mergedDictionaries.FirstOrDefault(o => o.Source.ToString().Contains("..\\Resource\\Themes\\")));
            mergedDictionaries.Add(dict);
        }
    }
}

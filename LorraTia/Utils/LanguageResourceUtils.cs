/*
 * Swaps the application's localized string dictionary at run time. A language code picks one XAML
 * resource file. The first merged dictionary whose source contains the shared StringResources path
 * is then removed, and the new dictionary is added to the application's merged dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace LorraTia.Utils
{
    public class LanguageResourceUtils
    {
        public static void  SetLanguageDictionary(string language)
        {
            var dict = new ResourceDictionary();

            // Codes match exactly and case-sensitively, so "de", null or any unlisted code falls
            // to the default StringResources.xaml.
            switch (language) {
                case "DE":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesGermany.xaml", UriKind.Relative);
                    break;
                case "ES":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesSpanish.xaml", UriKind.Relative);
                    break;
                case "FR":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesFrench.xaml", UriKind.Relative);
                    break;
                case "IT":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesItalian.xaml", UriKind.Relative);
                    break;
                case "PL":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesPolish.xaml", UriKind.Relative);
                    break;
                case "CZ":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesCzech.xaml", UriKind.Relative);
                    break;
                case "RU":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesRussian.xaml", UriKind.Relative);
                    break;
                case "UA":
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResourcesUkrainian.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\Resource\\Localization\\StringResources.xaml", UriKind.Relative);
                    break;
            }

            // Application.Current must already exist here, so this can only run inside a running
            // WPF application.
            var mergedDictionaries = Application.Current.Resources.MergedDictionaries;

            // Every language file name begins with StringResources, so this one Contains test
            // finds whichever localization is currently loaded. Each merged dictionary checked
            // needs a non-null Source.
            if (mergedDictionaries.Any(o => o.Source.ToString().Contains("..\\Resource\\Localization\\StringResources")))
            {
                var stringResource = mergedDictionaries.FirstOrDefault(o => o.Source.ToString().Contains("..\\Resource\\Localization\\StringResources"));
                // Only the first match is removed, so the previous localization is dropped before
                // the new one goes in.
                mergedDictionaries.Remove(stringResource);
            }
            // In WPF, dictionaries merged later win lookups, and the old one is gone, so resource
            // references now resolve to the new language.
            mergedDictionaries.Add(dict);
        }
    }

}

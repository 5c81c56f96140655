/*
 * Pairs a language code with its display name, and the static list gives the selectable choices.
 * Location is the code that CommonData.Language saves and later turns into a culture name.
 */
using System.Collections.Generic;

namespace MileRex.Models
{
    internal class LanguageModel
    {
        public string Location { get; set; }
        public string Name { get; set; }

        internal LanguageModel(string location, string name)
        {
            Location = location;
            Name = name;
        }

        /// <summary>
        /// Each code here goes through CommonData.GetCultureInfo. Any code except EN, UA and CZ
        /// becomes lowercase-dash-code; for example, PL gives pl-PL.
        /// </summary>
        internal static IEnumerable<LanguageModel> Language = new List<LanguageModel> {
            new LanguageModel("EN","English"),
            new LanguageModel("DE","Deutsch"),
            new LanguageModel("ES","Español"),
            new LanguageModel("FR","Français"),
            new LanguageModel("IT","Italiano"),
            new LanguageModel("PL","POLSKI"),
            new LanguageModel("CZ","Čeština"),
            new LanguageModel("RU","Русский"),
            new LanguageModel("UA","Українська")
        };

        public static IEnumerable<LanguageModel> GetLanguage() => Language;
    }
}

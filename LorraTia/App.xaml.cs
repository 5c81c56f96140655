using System.Linq;
using System.Windows;
using LorraTia.Utils;
using LorraTia.ViewModels;

namespace LorraTia
{
    /// <summary>
    /// Started by MileRex with the language, the application folder, the url and the file name,
    /// each of the last three wrapped in quotes.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var args = e.Args.Select(o => o.Trim('"')).ToArray();
            LanguageResourceUtils.SetLanguageDictionary(args[0]);
            Cache.AppDir = args[1];
            Cache.Url = args[2];
            Cache.ZipName = args[3];
            new MainWindow { DataContext = new MainWindowViewModel() }.Show();
        }
    }
}

namespace LorraTia.ViewModels
{
    /// <summary>
    /// Base for the updater's view models, set as a window's DataContext.
    /// </summary>
    abstract class ViewModelBase
    {
    }
}

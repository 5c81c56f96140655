/*
 * Contract for switching the UI to another view; NavigateCommand calls Navigate.
 */
namespace MileRex.Navigation
{
    internal interface INavigationService
    {
        void  Navigate();
    }
}

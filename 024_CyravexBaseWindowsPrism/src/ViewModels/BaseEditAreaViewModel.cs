using Cyravex.Windows.Prism;

namespace Cyravex.Base.Windows.Prism.ViewModels
{
    /// <summary>
    /// Base of the view models a configurator shows in its edit area (the user selection core hands one to
    /// its main view model, null closes the area again).
    /// </summary>
    public abstract class BaseEditAreaViewModel : ViewModelBase
    {
    }
}

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Frontend;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    /// <summary>
    /// Navigation target for the load-cycle-properties module; it adds nothing beyond the base.
    /// </summary>
    public class LoadCyclePropertiesViewModel : NavigatableViewModelBase
    {
        #region Constructor

        public LoadCyclePropertiesViewModel(
            IAxis axis,
            ISizerNavigator sizerNavigator) :
            base(axis, sizerNavigator, SizerModule.LoadCycleProperties)
        {
        }
        #endregion
    }
}

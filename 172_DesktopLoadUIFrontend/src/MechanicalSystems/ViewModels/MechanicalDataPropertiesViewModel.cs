/*
 * A navigation view model for the mechanics properties module, which only hands the axis and
 * navigator to its base class and keeps no state of its own.
 */
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class MechanicalDataPropertiesViewModel : NavigatableViewModelBase
    {
        public MechanicalDataPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator)
            : base(axis, sizerNavigator, SizerModule.MechanicsProperties)
        {
        }
    }
}

/*
 * Navigatable view model for the motion profile properties module; it only hands the axis and
 * navigator to the base class under SizerModule.MotionProfileProperties.
 */
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    public class PropertiesViewModel : NavigatableViewModelBase
    {
        public PropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator)
            : base(axis, sizerNavigator, SizerModule.MotionProfileProperties)
        {
        }
    }
}

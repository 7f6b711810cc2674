/*
 * Properties page view model for a spindle with load points that adds no behavior, only binding
 * the axis and navigator to the AxisProperties module.
 */
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Load.UI.Frontend.SpindleWithLoadPoints.ViewModels
{
    public class SpindleWithLoadPointsPropertiesViewModel : NavigatableViewModelBase
    {
        public SpindleWithLoadPointsPropertiesViewModel(IAxis axis
            , ISizerNavigator sizerNavigator)
            : base(axis, sizerNavigator, SizerModule.AxisProperties)
        {
        }
    }
}

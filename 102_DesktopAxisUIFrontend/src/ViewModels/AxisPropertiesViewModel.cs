/*
 * Binds the axis properties page to the shared navigation base by passing it the axis, the
 * navigator and the AxisProperties module id. It adds no behavior of its own.
 */
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using IAxis = Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    public class AxisPropertiesViewModel : NavigatableViewModelBase
    {
        public AxisPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator) : base(axis, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.AxisProperties)
        {
        }
    }
}

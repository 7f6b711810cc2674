/*
 * Connects the load container page to the shared navigation base with the axis, the navigator and
 * the LoadContainer module id. Everything else comes from that base class.
 */
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using IAxis = Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    public class LoadContainerPropertiesViewModel : NavigatableViewModelBase
    {
        public LoadContainerPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator) : base(axis, sizerNavigator, SizerModule.LoadContainer)
        {
        }

    }
}

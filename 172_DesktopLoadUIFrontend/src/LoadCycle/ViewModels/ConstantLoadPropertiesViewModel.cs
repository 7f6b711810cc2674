namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    using Desktop.Common.UI.Frontend;

    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

    /// <summary>
    /// Passes the axis and navigator to its base, tied to SizerModule.ConstantLoadProperties. It adds no
    /// members of its own.
    /// </summary>
    public class ConstantLoadPropertiesViewModel : NavigatableViewModelBase
    {
        public ConstantLoadPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator)
            : base(axis, sizerNavigator, SizerModule.ConstantLoadProperties)
        {
        }
    }
}

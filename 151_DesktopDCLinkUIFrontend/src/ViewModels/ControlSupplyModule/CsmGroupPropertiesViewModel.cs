using Desktop.Common.UI.Frontend;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;

/// <summary>
/// Group Properties of the CSM.
/// </summary>
public sealed class CsmGroupPropertiesViewModel : NavigatableViewModelBase
{
    /// <param name="currentModuleId">The id of the module from wich this view was called. This parameter exists, becaue several modules
    /// can run the same view model type.</param>
    public CsmGroupPropertiesViewModel(IReadOnlyIdentifiable? adapter, ISizerNavigator sizerNavigator, SizerModule currentModuleId)
        : base(adapter, sizerNavigator, currentModuleId)
    {
    }
}

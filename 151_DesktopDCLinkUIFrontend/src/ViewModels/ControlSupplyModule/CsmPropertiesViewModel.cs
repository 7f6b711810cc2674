/*
 * A navigable page for a control supply module. Its only content is an EquipmentInfoViewModel
 * built from the same adapter and change observer. Initialize and Deinitialize are passed straight
 * through to that child, so the child's lifetime follows the page.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;

/// <summary>
/// VM for displaying the properties of the CSM.
/// </summary>
public sealed class CsmPropertiesViewModel : NavigatableViewModelBase
{
    public CsmPropertiesViewModel(IControlSupplyModule adapter, IChangeObserver changeObserver, ISizerNavigator sizerNavigator, SizerModule currentModuleId)
        : base(adapter, sizerNavigator, currentModuleId)
    {
        // Created once and reused, so each Initialize and Deinitialize cycle acts on the same
        // child instance.
        EquipmentInfoViewModel = new EquipmentInfoViewModel(adapter, changeObserver);
    }

    public EquipmentInfoViewModel EquipmentInfoViewModel { get; }

    public override void Initialize()
    {
        EquipmentInfoViewModel.Initialize();
    }

    public override void Deinitialize()
    {
        EquipmentInfoViewModel.Deinitialize();
    }
}

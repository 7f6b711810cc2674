/*
 * Links a sidebar and a dimension view model for the DcLink24V sizer module, sending the consumer
 * of each item selected in the dimension view to the sidebar as device details. Initialize
 * subscribes and then initializes both children, and Deinitialize undoes this in the same order.
 */
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Frontend.Models;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V
{  
   public sealed class DcLink24VViewModel : NavigatableViewModelBase, IViewModel    
    {
        public SidebarViewModel SidebarViewModel { get; }
        public DimensionViewModel DimensionViewModel { get; }
     
        
        public DcLink24VViewModel(IReadOnlyIdentifiable adapter, ISizerNavigator sizerNavigator, SidebarViewModel sidebarViewModel, DimensionViewModel dimensionViewModel) : base(adapter, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.DcLink24V)
        {
            SidebarViewModel = sidebarViewModel;
            DimensionViewModel = dimensionViewModel;
        }

        public override void Initialize()
        {
            // Subscribing before either child initializes means a selection raised during
            // DimensionViewModel.Initialize still reaches the sidebar.
            DimensionViewModel.SelectedItemChanged += OnSelectedItemChanged;
            SidebarViewModel.Initialize();
            DimensionViewModel.Initialize();
        }

        public override void Deinitialize()
        { 
            // Unsubscribing stops a deinitialized screen from updating its sidebar and keeps each
            // Initialize call paired with one handler.
            DimensionViewModel.SelectedItemChanged -= OnSelectedItemChanged;
            SidebarViewModel.Deinitialize();
            DimensionViewModel.Deinitialize();
        }

        public void OnSelectedItemChanged(object? sender, Selected24VItemChanged e)
        {
            SidebarViewModel.UpdateDeviceDetails(e.Consumer);
        }
    }
}

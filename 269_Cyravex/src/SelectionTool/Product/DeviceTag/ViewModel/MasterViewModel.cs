using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;

namespace Cyravex.SelectionTool.Product.DeviceTag.ViewModel
{
    using JetBrains.Annotations;

    /// <summary>
    /// Master ViewModel for DeviceTag module
    /// </summary>
    public class MasterViewModel : ModuleViewModelBase
    {
        /// <summary>
        /// Both child view models share the same services, so unit and location tags are handled by
        /// one change-tracking service.
        /// </summary>
        public MasterViewModel([NotNull] string moduleNameId, IEquipmentIdentifierService equipmentIdentifierService,
            IChangeTrackingService changeTrackingService, ITextAppComponent textAppComponent)
            : base(moduleNameId, null, null)
        {
            UnitViewModel = new UnitViewModel(equipmentIdentifierService, changeTrackingService, textAppComponent);
            LocationViewModel = new LocationViewModel(equipmentIdentifierService, changeTrackingService, textAppComponent);
        }

        /// <summary>
        /// Gets or sets the unit viewmodel.
        /// </summary>
        public UnitViewModel UnitViewModel { get; set; }

        /// <summary>
        /// Gets or sets the location viewmodel.
        /// </summary>
        public LocationViewModel LocationViewModel { get; set; }

        /// <summary>
        /// Resets the unit and location view model.
        /// </summary>
        public override void Reset()
        {
            // The unit view model is always handled before the location view model, for both reset
            // and refresh.
            UnitViewModel.Reset();
            LocationViewModel.Reset();
        }

        /// <summary>
        /// Refreshes the unit and location view model.
        /// </summary>
        public override void Refresh()
        {
            UnitViewModel.Refresh();
            LocationViewModel.Refresh();
        }
    }
}

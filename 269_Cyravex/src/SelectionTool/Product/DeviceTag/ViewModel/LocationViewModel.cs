/*
 * Location-specific variant of the shared tags view model. It passes its three services unchanged
 * to the base class and overrides three members: the location equipment type, the tag list read
 * from the service's location tags, and "+" as its prefix.
 */
namespace Cyravex.SelectionTool.Product.DeviceTag.ViewModel
{
    using System.Collections.Generic;

    using Cyravex.Base.Text;
    using Cyravex.Business.SelectionTool.Model.ValueObjects;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.ComponentModel;

    public class LocationViewModel : TagsViewModel
    {
        #region Constructor

        public LocationViewModel(
            IEquipmentIdentifierService equipmentIdentifierService,
            IChangeTrackingService changeTrackingService,
            ITextAppComponent textAppComponent)
            : base(equipmentIdentifierService, changeTrackingService, textAppComponent)
        {
        }

        #endregion

        #region Overrides

        protected override EquipmentTypeEnum TagType => EquipmentTypeEnum.Location;

        protected override IEnumerable<EquipmentTag> GetItems()
        {
            // The service is queried on every call; this class keeps no copy of the result.
            return this.EquipmentIdentifierService.LocationTags();
        }

        public override string Prefix => "+";

        #endregion
    }
}

// Tags view model for the unit tags of the equipment identifier module (the "=" tags), beside LocationViewModel.
namespace Cyravex.SelectionTool.Product.DeviceTag.ViewModel
{
    using System.Collections.Generic;

    using Cyravex.Base.Text;
    using Cyravex.Business.SelectionTool.Model.ValueObjects;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.ComponentModel;

    /// <summary>
    /// Tags view model for unit tags, which carry the "=" prefix.
    /// </summary>
    public class UnitViewModel : TagsViewModel
    {
        public UnitViewModel(
            IEquipmentIdentifierService equipmentIdentifierService,
            IChangeTrackingService changeTrackingService,
            ITextAppComponent textAppComponent)
            : base(equipmentIdentifierService, changeTrackingService, textAppComponent)
        {
        }

        protected override EquipmentTypeEnum TagType => EquipmentTypeEnum.Unit;

        /// <summary>
        /// Rows come only from the service's unit tags.
        /// </summary>
        protected override IEnumerable<EquipmentTag> GetItems()
        {
            return this.EquipmentIdentifierService.UnitTags();
        }

        /// <summary>
        /// Prefix placed before unit tags to mark them as units.
        /// </summary>
        public override string Prefix => "=";
    }
}

using Desktop.DCLink.UI.Backend.EnumMappers;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Enums;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// The view model for a clearance rack item.
/// </summary>
public sealed record ClearanceViewModel : RackItemViewModel
{
    private readonly ClearanceEnumMapper _clearanceEnumMapper = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="ClearanceViewModel"/> record.
    /// </summary>
    /// <param name="globalization">The dependency injected globalization.</param>
    public ClearanceViewModel(ISizerGlobalization globalization) : base(globalization)
    {
    }

    /// <summary>
    /// Gets the detail fields for the sidebar UI.
    /// </summary>
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        // Being an iterator, this body runs again on every enumeration, so the type text is
        // translated for whatever culture is current at that moment.
        get
        {
            // SubType is read as a ClearanceType here, so this item's subtype must hold a
            // ClearanceType value for the mapper to find its text ID.
            var typeTextId = _clearanceEnumMapper.GetUITextIdFromEnum((ClearanceType)Item.TypeInfo.SubType);
            var typeText = _globalization.GetTranslatedText(typeTextId, _globalization.GetCurrentCulture(), true);

            yield return new RackItemDetail("ID_Name", Item.Name);
            // Width is stored in metres and shown in millimetres, e.g. 0.6 becomes 600 mm.
            yield return new RackItemDetail("ID_Width", $"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter)} mm");
            yield return new RackItemDetail("ID_Command_DCLink_Selected_Connector_Device", typeText);
        }
    }

    /// <summary>
    /// Gets the detail fields for the rack item header.
    /// </summary>
    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            // Header entries carry only values, without a label ID.
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter)} mm");
        }
    }
}

/*
 * Builds the display details for a line module placed in a rack. Two iterator properties turn the
 * wrapped Item's name, type, electrical data and dimensions into RackItemDetail entries: the
 * sidebar list carries label ids and the header list does not. The type label comes from casting
 * the item's subtype to LineModule, mapping it to a UI text id with the mapper the constructor
 * creates, and translating that id for the current culture. The remaining members give the record
 * its string form, hash code and equality, and the mapper takes part in the last two.
 */
using System.Text;
using Desktop.DCLink.UI.Backend.EnumMappers;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Represents the view model for a line module.
/// </summary>
public sealed record LineModuleViewModel : RackItemViewModel
{
    /// <summary>
    /// The line module enum mapper.
    /// </summary>
    private readonly LineModuleEnumMapper _lineModuleEnumMapper;

    /// <inheritdoc/>
    protected override Type EqualityContract => typeof(LineModuleViewModel);

    /// <inheritdoc/>
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            // This code sits inside an iterator, so the mapping and the translation run only once
            // enumeration begins, and again on every enumeration. Each pass therefore uses the
            // culture that is current at that time. The cast assumes the item's subtype holds a
            // LineModule value.
            var typeTextId = _lineModuleEnumMapper.GetUITextIdFromEnum((LineModule)Item.TypeInfo.SubType);
            var typeText = _globalization.GetTranslatedText(typeTextId, _globalization.GetCurrentCulture(), true);
            // Entries come out in a fixed order: name, type, control electronics, rated power,
            // maximum power, DC link current, then width, height and depth.
            yield return new RackItemDetail("ID_Name", Item.Name);
            yield return new RackItemDetail("ID_Type", typeText);
            yield return new RackItemDetail("ID_ControlElectronics", Item.ElectricalData.ControlElectronics);
            yield return new RackItemDetail("ID_RatedPower", $"{DataHelper.FormatDoubleValue(Item.ElectricalData.Power, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt)} kW");
            yield return new RackItemDetail("ID_MaxPower", $"{DataHelper.FormatDoubleValue(Item.ElectricalData.MaxPower, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt)} kW");
            yield return new RackItemDetail("ID_DcLink_Rated_Current", $"{DataHelper.FormatDoubleValue(Item.ElectricalData.DCLinkCurrent, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)} A");
            // Unlike power and current, the two unit ids differ here: the stored meters are
            // converted to millimeters, the unit that the literal mm suffix names.
            yield return new RackItemDetail("ID_Width", $"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, Siemens.Sizer.UnitHandling.Ids.UnitId.Meters, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter)} mm");
            yield return new RackItemDetail("ID_Height", $"{DataHelper.FormatDoubleValue(Item.Dimensions.Height, Siemens.Sizer.UnitHandling.Ids.UnitId.Meters, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter)} mm");
            yield return new RackItemDetail("ID_Depth", $"{DataHelper.FormatDoubleValue(Item.Dimensions.Depth, Siemens.Sizer.UnitHandling.Ids.UnitId.Meters, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter)} mm");
        }
    }

    /// <inheritdoc/>
    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            // The header has three unlabeled entries: the name, the rated and maximum power joined
            // as one kW / kW pair, and the width.
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.ElectricalData.Power, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt)} kW / {DataHelper.FormatDoubleValue(Item.ElectricalData.MaxPower, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt)} kW");
            // Uses the same meter-to-millimeter conversion as the sidebar width, so a stored 0.6
            // becomes 600 before formatting.
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, Siemens.Sizer.UnitHandling.Ids.UnitId.Meters, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter)} mm");
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LineModuleViewModel"/> class.
    /// </summary>
    /// <param name="globalization">The globalization service used for the UI localization.</param>
    public LineModuleViewModel(ISizerGlobalization globalization)
        : base(globalization)
    {
        // Each new view model gets its own mapper, and only the private copy constructor passes an
        // existing one on. Equality and the hash code include this mapper under the default
        // comparer.
        _lineModuleEnumMapper = new LineModuleEnumMapper();
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // Produces LineModuleViewModel { ... } with the base members inside the braces. The space
        // before the closing brace is added only when PrintMembers reports that it wrote
        // something, so an empty body gives LineModuleViewModel { }.
        StringBuilder builder = new StringBuilder();
        builder.Append("LineModuleViewModel");
        builder.Append(" { ");
        if (PrintMembers(builder))
            builder.Append(' ');

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc/>
    protected override bool PrintMembers(StringBuilder builder) => base.PrintMembers(builder);

    /// <inheritdoc/>
    public override int GetHashCode() => (base.GetHashCode() * -1521134295) + EqualityComparer<LineModuleEnumMapper>.Default.GetHashCode(_lineModuleEnumMapper);

    /// <inheritdoc/>
    public bool Equals(LineModuleViewModel? other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<LineModuleEnumMapper>.Default.Equals(_lineModuleEnumMapper, other!._lineModuleEnumMapper));

    /// <inheritdoc/>
    private LineModuleViewModel(LineModuleViewModel original)
        : base(original) => _lineModuleEnumMapper = original._lineModuleEnumMapper;
}

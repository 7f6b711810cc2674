/*
 * Builds the display details for a motor module placed in a rack. Two iterator properties turn the
 * wrapped Item's name, type, electrical data and dimensions into RackItemDetail entries: the
 * sidebar list carries label ids and the header list does not. The type label comes from casting
 * the item's subtype to MotorModuleType, mapping it to a UI text id with the mapper the
 * constructor creates, and translating that id for the current culture. For the Double subtype,
 * GetValuePrefix marks power and current values with a 2 x prefix. The remaining members give the
 * record its string form, hash code and equality, and the mapper takes part in the last two.
 */
using System.Text;
using Desktop.DCLink.UI.Backend.EnumMappers;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

/// <summary>
/// Represents the view model for a motor module.
/// </summary>
public sealed record MotorModuleViewModel : RackItemViewModel
{
    /// <summary>
    /// The motor module enum mapper.
    /// </summary>
    private readonly MotorModuleEnumMapper _motorModuleEnumMapper;

    /// <inheritdoc/>
    protected override Type EqualityContract => typeof(MotorModuleViewModel);

    /// <inheritdoc/>
    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            // This code sits inside an iterator, so the mapping, the translation and the prefix
            // lookup run only once enumeration begins, and again on every enumeration. The cast
            // assumes the item's subtype holds a MotorModuleType value.
            var typeTextId = _motorModuleEnumMapper.GetUITextIdFromEnum((MotorModuleType)Item.TypeInfo.SubType);
            var typeText = _globalization.GetTranslatedText(typeTextId, _globalization.GetCurrentCulture(), true);
            // The prefix is looked up once per enumeration and shared by the rated power, rated
            // current and maximum current entries. For a Double module with a rated current of 30,
            // the current reads as 2 x, then the formatted 30, then A.
            var valuePrefix = GetValuePrefix();
            yield return new RackItemDetail("ID_Name", Item.Name);
            yield return new RackItemDetail("ID_Type", typeText);
            yield return new RackItemDetail("ID_ControlElectronics", Item.ElectricalData.ControlElectronics);
            yield return new RackItemDetail("ID_RatedPower", $"{valuePrefix}{DataHelper.FormatDoubleValue(Item.ElectricalData.Power, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt)} kW");
            yield return new RackItemDetail("ID_RatedCurrent", $"{valuePrefix}{DataHelper.FormatDoubleValue(Item.ElectricalData.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)} A");
            yield return new RackItemDetail("ID_MaxCurrent", $"{valuePrefix}{DataHelper.FormatDoubleValue(Item.ElectricalData.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)} A");
            // This entry uses the four-argument form, with an empty second argument and the unit
            // passed on its own. It gets no prefix, even for a Double module.
            yield return new RackItemDetail("ID_DCLinkCurrentCarryingCapacity", string.Empty, DataHelper.FormatDoubleValue(Item.ElectricalData.DCLinkCurrentCarryingCapacity, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere), "A");
            // The unit ids differ: the stored meters are converted to millimeters, the unit that
            // the literal mm suffix names.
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
            // The header has three unlabeled entries: the name, the rated and maximum current
            // joined as one pair, and the width. Both currents in the pair carry the prefix, so a
            // Double module with currents 30 and 60 gives 2 x 30 A / 2 x 60 A, provided formatting
            // leaves those numbers unchanged.
            var valuePrefix = GetValuePrefix();
            yield return new RackItemDetail(Item.Name);
            yield return new RackItemDetail($"{valuePrefix}{DataHelper.FormatDoubleValue(Item.ElectricalData.RatedCurrent, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)} A / {valuePrefix}{DataHelper.FormatDoubleValue(Item.ElectricalData.MaxCurrent, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere, Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere)} A");
            yield return new RackItemDetail($"{DataHelper.FormatDoubleValue(Item.Dimensions.Width, Siemens.Sizer.UnitHandling.Ids.UnitId.Meters, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter)} mm");
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MotorModuleViewModel"/> class.
    /// </summary>
    /// <param name="globalization">The globalization service used for the UI localization.</param>
    public MotorModuleViewModel(ISizerGlobalization globalization)
        : base(globalization)
    {
        // Each new view model gets its own mapper, and only the private copy constructor passes an
        // existing one on. Equality and the hash code include this mapper under the default
        // comparer.
        _motorModuleEnumMapper = new MotorModuleEnumMapper();
    }

    /// <summary>
    /// Returns the prefix for the current and max current value.
    /// </summary>
    /// <returns><c>2 x </c> for two-winding motors; otherwise an empty string.</returns>
    private string GetValuePrefix() => (MotorModuleType)Item.TypeInfo.SubType == MotorModuleType.Double ? "2 x " : string.Empty;

    /// <inheritdoc/>
    public override string ToString()
    {
        // Produces MotorModuleViewModel { ... } with the base members inside the braces. The space
        // before the closing brace is added only when PrintMembers reports that it wrote
        // something, so an empty body gives MotorModuleViewModel { }.
        StringBuilder builder = new StringBuilder();
        builder.Append("MotorModuleViewModel");
        builder.Append(" { ");
        if (PrintMembers(builder))
            builder.Append(' ');

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc/>
    protected override bool PrintMembers(StringBuilder builder) => base.PrintMembers(builder);

    /// <inheritdoc/>
    public override int GetHashCode() => (base.GetHashCode() * -1521134295) + EqualityComparer<MotorModuleEnumMapper>.Default.GetHashCode(_motorModuleEnumMapper);

    /// <inheritdoc/>
    public bool Equals(MotorModuleViewModel? other) => ReferenceEquals(this, other) || (base.Equals(other) && EqualityComparer<MotorModuleEnumMapper>.Default.Equals(_motorModuleEnumMapper, other!._motorModuleEnumMapper));

    /// <inheritdoc/>
    private MotorModuleViewModel(MotorModuleViewModel original)
        : base(original) => _motorModuleEnumMapper = original._motorModuleEnumMapper;
}

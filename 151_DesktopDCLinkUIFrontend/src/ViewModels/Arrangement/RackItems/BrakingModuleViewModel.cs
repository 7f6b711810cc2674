/*
 * Supplies the sidebar and header detail entries for a braking module rack item, reading name,
 * electrical data and dimensions from the base view model's Item. Both lists share one braking
 * resistor entry built by a helper. The helper either formats continuous power and resistance or
 * falls back to translated text from the globalization service passed to the base constructor.
 */
using System.Collections.Generic;

using Desktop.DCLink.UI.Backend.Models;

using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public sealed record BrakingModuleViewModel : RackItemViewModel
{
    #region Construction and destruction

    public BrakingModuleViewModel(ISizerGlobalization globalization)
        : base(globalization) { }

    #endregion

    #region Properties

    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            // Both lists yield this entry second and build it with the same helper, so the sidebar
            // and the header show the same resistor text.
            yield return GetBrakingResistorDetail();
            yield return new RackItemDetail(
                "ID_DCLinkCurrentCarryingCapacity",
                DataHelper.FormatDoubleValue(Item.ElectricalData.DCLinkCurrentCarryingCapacity, UnitId.Ampere, UnitId.Ampere) + " A"
            );
            yield return new RackItemDetail(
                "ID_Width",
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
            yield return new RackItemDetail(
                "ID_Height",
                DataHelper.FormatDoubleValue(Item.Dimensions.Height, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
            yield return new RackItemDetail(
                "ID_Depth",
                DataHelper.FormatDoubleValue(Item.Dimensions.Depth, UnitId.Meter, UnitId.Millimeter) + " mm"
            );
        }
    }

    public override IEnumerable<RackItemDetail> HeaderDetails
    {
        get
        {
            yield return new RackItemDetail(Item.Name);
            yield return GetBrakingResistorDetail();
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }

    #endregion

    #region Helper functions
    
    /// <summary>
    /// Shows numbers only when both ContinuousPower and Resistance have values, giving an entry of
    /// the form "&lt;power&gt; kW, &lt;resistance&gt; Ohm". If either value is missing, no partial
    /// value is shown and BrakingResistor is checked instead.
    /// </summary>
    private RackItemDetail GetBrakingResistorDetail()
    {
        if (Item.ElectricalData.ContinuousPower.HasValue is true && Item.ElectricalData.Resistance.HasValue is true)
        {
            return new RackItemDetail("ID_DcLink_Arrangement_Braking_Resistor",
                DataHelper.FormatDoubleValue(Item.ElectricalData.ContinuousPower, UnitId.Kilowatt, UnitId.Kilowatt) + " kW, " +
                DataHelper.FormatDoubleValue(Item.ElectricalData.Resistance, UnitId.Ohm, UnitId.Ohm) + " Ohm");
        }

        // Because of the null-conditional call, a null BrakingResistor leaves isCustom null, so
        // the `is true` test below fails and the not-selected text is used. Only an Equals match
        // with "custom" selects the custom text.
        var isCustom = Item.ElectricalData.BrakingResistor?.Equals("custom");
        return new RackItemDetail("ID_DcLink_Arrangement_Braking_Resistor", isCustom is true
            ? _globalization.GetTranslatedText("ID_BrakingResistor_Custom", _globalization.GetCurrentCulture(), true)
            : _globalization.GetTranslatedText("ID_NotSelected", _globalization.GetCurrentCulture(), true));

    }
    #endregion
}

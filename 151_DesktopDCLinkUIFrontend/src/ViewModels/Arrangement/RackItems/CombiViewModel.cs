/*
 * Provides the sidebar and header details for a combined rack item. The sidebar lists name, frame
 * size, rated and maximum power, and the three dimensions as labelled entries. The header puts
 * rated and maximum power into one entry, so it stays at three entries. All values are read from
 * the base view model's Item when the properties are enumerated.
 */
using System.Collections.Generic;

using Desktop.DCLink.UI.Backend.Models;

using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Arrangement;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;

public sealed record CombiViewModel : RackItemViewModel
{
    #region Construction and destruction

    public CombiViewModel(ISizerGlobalization globalization)
        : base(globalization) { }

    #endregion

    #region Properties

    public override IEnumerable<RackItemDetail> SidebarDetails
    {
        get
        {
            yield return new RackItemDetail("ID_Name", Item.Name);
            // FrameSize is passed as it is, with no formatting or unit suffix, unlike the numeric
            // entries around it.
            yield return new RackItemDetail("ID_Framesize", Item.FrameSize);
            yield return new RackItemDetail(
                "ID_RatedPower",
                DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.Kilowatt, UnitId.Kilowatt) + " kW"
            );
            yield return new RackItemDetail(
                "ID_MaxPower",
                DataHelper.FormatDoubleValue(Item.ElectricalData.MaxPower, UnitId.Kilowatt, UnitId.Kilowatt) + " kW"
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
            // Joins both power values into one string, so formatted values 30 and 45 give the
            // entry "30 kW / 45 kW". Each half is formatted separately, so any change to
            // DataHelper formatting affects both halves alike.
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.ElectricalData.Power, UnitId.Kilowatt, UnitId.Kilowatt) +
                " kW / " +
                DataHelper.FormatDoubleValue(Item.ElectricalData.MaxPower, UnitId.Kilowatt, UnitId.Kilowatt) +
                " kW");
            yield return new RackItemDetail(
                DataHelper.FormatDoubleValue(Item.Dimensions.Width, UnitId.Meter, UnitId.Millimeter) + " mm");
        }
    }

    #endregion
}

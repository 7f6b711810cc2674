/*
 * Fills the catalog-data blocks of a printed report for a geared synchronous motor, using the
 * details result loaded by the inherited Initialize. Most Collect methods start from the matching
 * block of a fresh EmptyCatalogData and return it unfilled when their data is missing. Otherwise
 * they append rows built by CatalogDataRowBuilder from translated names, symbols, unit groups and
 * the current culture. The upper-left block is delegated to NonSystemicCatalogData. The
 * upper-right block builds its own list from the axis's ambient conditions instead of the details
 * result.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.Common;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear;

public class GearedMotorCatalogData : GearedMotorDataInitializer, ICatalogData
{
    /// <summary>
    /// Creates a new instance on every access, so each Collect call takes its template block from
    /// its own EmptyCatalogData.
    /// </summary>
    private EmptyCatalogData EmptyData => new(FormatHelper);

    public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }

    /// <summary>
    /// These shortcuts all walk down from GearedMotorDetailsResult with null propagation. Each is
    /// null before Initialize, after Deinitialize, or when any step of its path is missing.
    /// </summary>
    private MotorOperationalData? OperationalData =>
        GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.OperationalData;

    private MotorBasicData? MotorBasicData =>
        GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData;

    private Shared.Motor.DomainModel.MotorCompleteDimensioningData? CompleteDimensioningData =>
        GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData;

    private Shared.Motor.DomainModel.MechanicalBrake.MechanicalBrakeDimensioningData? MechanicalBrakeDimensioningData =>
        GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;

    private Shared.Motor.DomainModel.GearedMotor.GearBoxData? GearBoxData =>
        GearedMotorDetailsResult?.GearedMotorData?.GearBoxData;

    private Shared.Motor.DomainModel.MotorVoltageData? MotorVoltageData =>
        GearedMotorDetailsResult?.MotorVoltageData;

    public GearedMotorCatalogData(
        IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger,
        IReadOnlyAxis axis,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(detailsService, configResultsProviderFactory, loadDataProviderFactory, formatHelper,
               logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
    {
        CatalogDataRowBuilder = new CatalogDataRowBuilder(formatHelper);
    }

    public DataRowList<CatalogDataRow>? CollectMotorDataBlockUpperLeft()
    {
        var result = EmptyData.CollectMotorDataBlockUpperLeft();
        // The delegate needs all four inputs. If any is missing, the empty block is returned with
        // HeaderText set to null.
        if (OperationalData == null || MotorBasicData == null || MotorVoltageData == null || GearedMotorDetailsResult?.GearboxDataForPrinting == null)
        {
            result.HeaderText = null;
            return result;
        }

        // The motor solution comes from the axis's portfolio selection settings, and result is
        // handed in as the list for the delegate to fill.
        return NonSystemicCatalogData.GetNonSystemicMotorCatalogData(MotorVoltageData,
             Axis!.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution,
            MotorBasicData, OperationalData, GearedMotorDetailsResult.GearboxDataForPrinting, FormatHelper, CatalogDataRowBuilder, result);
    }

    public DataRowList<CatalogDataRow>? CollectMotorDataBlockMiddleLeft()
    {
        var result = EmptyData.CollectMotorDataBlockMiddleLeft();
        // GearBoxData is null whenever GearedMotorDetailsResult is, so this first test also guards
        // the direct accesses to GearedMotorDetailsResult that follow it.
        if (GearBoxData == null || GearedMotorDetailsResult.GearboxDataForPrinting == null ||
            GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData == null ||
            GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData == null)
            return result;

        // The static-torque row puts the catalog stall torque beside the available static output
        // torque. The two max-available rows pass null as their second value.
        result.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticOutputTorque",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.StallOutputTorque, CatalogDataRowBuilder.BuildSymbol("M", "2,0"),
                GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.StaticOutputTorque,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Torque",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxAvailableTorque, CatalogDataRowBuilder.BuildSymbol("M", "2dyn,max"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Speed",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxAvailableSpeed, CatalogDataRowBuilder.BuildSymbol("n", "2max"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.SpeedOther, FormatHelper.GetCurrentCulture()),
        });
        return result;
    }

    public DataRowList<CatalogDataRow>? CollectMotorDataBlockMiddleRight()
    {
        var result = EmptyData.CollectMotorDataBlockMiddleRight();
        // Every row below reads only from GearBoxData, so it is the only precondition for this
        // block.
        if (GearBoxData == null) return result;

        // The gearbox type and the stage count use the plain-string overload with an empty symbol.
        // The ratio is preformatted through FormatValueUnit and added as a string value. The
        // remaining rows pass a unit group.
        result.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Gearbox", GearBoxData.ShortType, string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRowWithStringValue("ID_GearboxRatio", FormatHelper
                    .FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(GearBoxData.Ratio, 2), null),
                CatalogDataRowBuilder.BuildSymbol("i", string.Empty), FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_GearboxStages", GearBoxData.Stages.ToString(),
                string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedOutputTorque", GearBoxData.RatedOutputTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "2rated"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_GearRatio_MaxOutputTorque", CheckValue(GearBoxData.MaxOutputTorque),
                CatalogDataRowBuilder.BuildSymbol("M", "2Max"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_MaxOutputTorqueEmergencyOff", CheckValue(GearBoxData.EmergencyOutputTorque),
                CatalogDataRowBuilder.BuildSymbol("M", "2Em.Off"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxInputSpeed", CheckValue(GearBoxData?.MaxInputSpeed),
                CatalogDataRowBuilder.BuildSymbol("n", "1max"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.SpeedOther, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_ShaftLength", CheckValue(GearBoxData?.ShaftLength),
                null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MechanicalUtilization_ShaftDiameter", CheckValue(GearBoxData?.ShaftDiameter),
                null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, FormatHelper.GetCurrentCulture()),
        });
        return result;
    }

    public DataRowList<CatalogDataRow>? CollectMotorDataBlockUpperRight()
    {
        // The dimensioning data is only checked for presence here; the values come from the
        // portfolio's ambient conditions. If either is missing, the empty block is returned.
        if (CompleteDimensioningData == null) return EmptyData.CollectMotorDataBlockUpperRight();
        var ambientConditions = Axis!.GetPortfolioSettings().GetAmbientConditions4Motor();
        if (ambientConditions == null) return EmptyData.CollectMotorDataBlockUpperRight();

        // Temperature and altitude are copied into the proxy, then wrapped as SZDouble values with
        // the Temperature and Length unit groups.
        var motorOperatingConditions = new Desktop.Motor.UI.Printing.ProxyClasses.MotorOperatingConditionsData
        {
            AmbientTemperature = ambientConditions.CommonConditions.AmbientTemperature,
            InstallationAltitude = ambientConditions.CommonConditions.InstallationAltitude
        };

        // When data is present, a new list with its own translated header replaces the empty
        // template.
        var dataRow = new DataRowList<CatalogDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
            DataRows = new List<CatalogDataRow>
            {
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_AmbientTemperature",
                    new SZDouble(motorOperatingConditions.AmbientTemperature),
                    null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationAltitude",
                    new SZDouble(motorOperatingConditions.InstallationAltitude),
                    null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, FormatHelper.GetCurrentCulture()),
            }
        };

        return dataRow;
    }

    public DataRowList<MechanicalBrakeRow>? CollectMotorDataBlockLowerLeft()
    {
        var result = EmptyData.CollectMotorDataBlockLowerLeft();
        // Both the format helper and the brake dimensioning data must exist; without either, the
        // block stays empty.
        if (FormatHelper == null || MechanicalBrakeDimensioningData == null) return result;

        var catalogData = MechanicalBrakeDimensioningData.MechanicalBrakeCatalogData;
        var brakingDetails = MechanicalBrakeDimensioningData.MechanicalBrakeCheckResult.BrakingDetails;
        // No brake rows are added unless both the catalog data and the braking-check details
        // exist.
        if (catalogData == null || brakingDetails == null) return result;

        // Starts from the nominal braking torque and switches to the catalog maximum only when one
        // is given. For example, a braking torque of 10 with no maximum prints 10; with a maximum
        // of 14 it prints 14.
        double brakingTorqueMax = catalogData.BrakingTorque.Value;
        if (catalogData.BrakingTorqueMax.HasValue) brakingTorqueMax = catalogData.BrakingTorqueMax.Value.Value;

        result.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorqueMax"),
            Value = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(brakingTorqueMax,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br,Max"),
            UnderOperatingConditionValue = string.Empty
        });

        // The speed-derated braking torque from the brake check goes into the
        // under-operating-conditions column, beside the catalog value.
        result.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorque"),
            Value = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(catalogData.BrakingTorque,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br"),
            UnderOperatingConditionValue = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(
                brakingDetails.SpeedDeratedBrakingTorque, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Moment), null),
        });

        // The supply voltage setup is printed as the catalog string as it stands, with no symbol
        // and no unit formatting.
        result.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_Brake_PowerSupplyVoltage"),
            Value = catalogData.SupplyVoltageSetup,
            Symbol = string.Empty,
            UnderOperatingConditionValue = string.Empty
        });

        // Closing time is the sum of both application times. For example, 0.02 and 0.03 give 0.05,
        // formatted in the Time unit group.
        var brakeClosingTime = new SZDouble(catalogData.BrakeApplicationTime1.Value + catalogData.BrakeApplicationTime2.Value);
        var brakeOffDelay = brakingDetails.DelayUntilBrakeApplication;
        var brakeOffDelayString = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(
            brakeOffDelay, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null);
        // An asterisk is appended to the formatted delay, which fills the
        // under-operating-conditions column of the closing-time row.
        brakeOffDelayString += " *";

        result.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_ClosingTime"),
            Value = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(brakeClosingTime,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "1"),
            UnderOperatingConditionValue = brakeOffDelayString
        });

        // The opening row shows the catalog release time and leaves the operating-conditions
        // column empty.
        result.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_OpeningTime"),
            Value = FormatHelper.FormatValueUnit(new Desktop.Common.Infrastructure.Commons.NumericValue.NumericOutputValue(catalogData.BrakeReleaseTime,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "2"),
            UnderOperatingConditionValue = string.Empty
        });

        // Rows come back in a fixed order: maximum braking torque, braking torque, supply voltage,
        // closing time, opening time.
        return result;
    }
}

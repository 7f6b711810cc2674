/*
 * Builds the printable rows for the catalog page of an adapter-geared servo motor, one block at a
 * time: upper left, middle left, middle right, upper right and lower left. Each Collect method
 * starts from the rows that a fresh EmptyCatalogData returns for the same block. It then checks
 * the part of the details result it needs, read from the base class through the private chain
 * properties. If that part is present it adds rows built with CatalogDataRowBuilder and
 * FormatHelper; if not, it returns the empty rows. None of the methods fetch the details result
 * themselves, and none depends on another having run first.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.AdapterGeared.ServoMotor.AdapterSimoGear;

/// <summary>
/// Collects data to print a catalog of an adapter gear motor
/// </summary>
public class GearedMotorCatalogData : GearedMotorDataInitializer, ICatalogData, IDataInitialize
{
    /// <param name="logger"> logger to log all the errors</param>
    public GearedMotorCatalogData(
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> detailsService,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(
            configResultsProviderFactory,
            detailsService,
            loadDataProviderFactory,
            formatHelper,
            logger,
            axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
    {
        // Built once from the same format helper handed to the base class, and shared by every
        // block this class builds.
        CatalogDataRowBuilder = new CatalogDataRowBuilder(formatHelper);
    }

    /// <summary>
    /// A new empty-catalog collector is created on each read. Each Collect method reads it once and
    /// then edits the row list it returned.
    /// </summary>
    private EmptyCatalogData EmptyData => new EmptyCatalogData(FormatHelper);
    /// <summary>
    /// Null when any link from the geared-motor data down to the product data is null. The
    /// upper-left block tests this before it reads reference voltage.
    /// </summary>
    private MotorOperationalData OperationalData => GearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData
        ?.OperationalData;

    /// <summary>
    /// Supplies shaft height, device version and cooling method for the upper-left block. It is
    /// null under the same conditions as OperationalData.
    /// </summary>
    private MotorBasicData BasicData => GearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData;

    /// <summary>
    /// Null when the result, its geared-motor data or the dimensioning data is missing. The
    /// upper-right block uses it only as a presence check and reads none of its members.
    /// </summary>
    private MotorCompleteDimensioningData CompleteDimensioningData => GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData;

    /// <summary>
    /// Null whenever there is no brake dimensioning data, in which case the lower-left block
    /// returns its empty rows.
    /// </summary>
    private MechanicalBrakeDimensioningData MechanicalBrakeDimensioningData => GearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData
        ?.MechanicalBrakeDimensioningData;

    /// <summary>
    /// Gates both middle blocks. The middle-right block reads all of its values from this object.
    /// </summary>
    private GearBoxData GearBoxData => GearedMotorDetailsResult?.GearedMotorData?.GearBoxData;
    /// <summary>
    /// Taken from the details result itself rather than the geared-motor data. It provides the
    /// terminal voltage that is printed beside the catalog reference voltage.
    /// </summary>
    private MotorVoltageData MotorVoltageData => GearedMotorDetailsResult?.MotorVoltageData;

    public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }

    /// <summary>
    /// Upper-left block: motor ratings printed as catalog value against available value. Most
    /// values come from GearboxDataForPrinting, and the available side is passed through
    /// CheckValue.
    /// </summary>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
    {
        var rows = EmptyData.CollectMotorDataBlockUpperLeft();
        // If any of the three sources is missing, the empty rows are kept but the header is
        // cleared, so the block prints without a title.
        if (OperationalData == null || BasicData == null || MotorVoltageData == null)
        {
            rows.HeaderText = null;
            return rows;
        }

        // The title is set only after the guard has confirmed the data is present.
        rows.HeaderText = FormatHelper.GetTranslatedText("ID_Motor");
        // List order is print order. A local header row labels the catalog and available columns.
        // Then come static torque, stall current, power, rated speed and torque, rated current,
        // maximum speed and torque, reference voltage, size, inertia class and cooling method.
        // Maximum speed and torque pass null for the available value. Reference voltage pairs the
        // catalog reference voltage with the motor terminal voltage. The text id for the size row
        // comes from the motor solution in the axis portfolio settings.
        rows.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildLocalHeader("ID_Catalog", "ID_Available", FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticTorque", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.StaticTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "1,0"),
                CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.StaticTorque), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_StallCurrent", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData?.StallCurrent,
                CatalogDataRowBuilder.BuildSymbol("I", "0"),
                CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.StallCurrent), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Ampere,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Power", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.Power,
                CatalogDataRowBuilder.BuildSymbol("P", "N,M"), CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.Power), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedSpeed", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.RatedSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "1 N,M"),
                CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.RatedSpeed), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedTorque", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.RatedTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "1 N,M"),
                CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.RatedTorque), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedCurrent", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.RatedCurrent,
                CatalogDataRowBuilder.BuildSymbol("I", "N"),
                CheckValue(GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.RatedCurrent), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Ampere,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaximumSpeed", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "1 max,M"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaximumTorque", GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "1 max,M"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_ReferenceVoltage", CheckValue(OperationalData.ReferenceVoltage),
                CheckValue(MotorVoltageData.MotorTerminalVoltage),
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(
                SpecialUiTexts.GetTextIdForMotorSize(Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution),
                CheckValue(BasicData.ShaftHeight), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LengthMM, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_InertiaClass", BasicData.DeviceVersion, "",
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_CoolingMethod",
                BasicData.CoolingMethod.GetTextId(), string.Empty, FormatHelper.GetCurrentCulture())
        });

        return rows;
    }

    /// <summary>
    /// Middle-left block: gearbox output-side values from GearboxDataForPrinting. Only static
    /// output torque has an available value, passed without CheckValue. Maximum torque and maximum
    /// speed pass null.
    /// </summary>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
    {
        var rows = EmptyData.CollectMotorDataBlockMiddleLeft();
        // Without gearbox data the empty rows are returned unchanged, header included.
        if (GearBoxData == null)
        {
            return rows;
        }

        rows.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticOutputTorque",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.StallOutputTorque, 
                CatalogDataRowBuilder.BuildSymbol("M", "2,0"), GearedMotorDetailsResult.GearboxDataForPrinting.AvailableData.StaticOutputTorque,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Torque",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxAvailableTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "2dyn,max"), null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxAvailable_Speed",
                GearedMotorDetailsResult.GearboxDataForPrinting.CatalogData.MaxAvailableSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "2max"), null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency,
                FormatHelper.GetCurrentCulture())
        });

        return rows;
    }

    /// <summary>
    /// Middle-right block: gearbox catalog data, all read from GearBoxData.
    /// </summary>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
    {
        var rows = EmptyData.CollectMotorDataBlockMiddleRight();
        if (GearBoxData == null)
        {
            return rows;
        }

        // The ratio is turned into text here and added through the string-value builder. The other
        // rows instead hand a value and a unit group to the row builder.
        var hr = FormatHelper.FormatValueUnit(new NumericOutputValue(GearBoxData.Ratio, 2), null);
        // Stage count is printed as plain text with no unit. Shaft length and diameter have no
        // symbol and use the millimetre length group. The torque and speed rows pass null where
        // the other blocks put an available value.
        rows.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Gearbox", GearBoxData.ShortType, string.Empty,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRowWithStringValue("ID_GearboxRatio", hr,
                CatalogDataRowBuilder.BuildSymbol("i", string.Empty), FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_GearboxStages", GearBoxData.Stages.ToString(), string.Empty,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedOutputTorque", GearBoxData.RatedOutputTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "2rated"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_GearRatio_MaxOutputTorque", CheckValue(GearBoxData.MaxOutputTorque),
                CatalogDataRowBuilder.BuildSymbol("M", "2Max"), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_MaxOutputTorqueEmergencyOff", CheckValue(GearBoxData.EmergencyOutputTorque),
                CatalogDataRowBuilder.BuildSymbol("M", "2Em.Off"), null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxInputSpeed", CheckValue(GearBoxData.MaxInputSpeed),
                CatalogDataRowBuilder.BuildSymbol("n", "1max"), null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_ShaftLength", CheckValue(GearBoxData.ShaftLength), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LengthMM, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MechanicalUtilization_ShaftDiameter", CheckValue(GearBoxData.ShaftDiameter), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LengthMM, FormatHelper.GetCurrentCulture()),
        });
        return rows;
    }

    /// <summary>
    /// Upper-right block: ambient temperature and installation altitude. When data is present, the
    /// empty rows are discarded and a new list with its own header is returned.
    /// </summary>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
    {
        var rows = EmptyData.CollectMotorDataBlockUpperRight();
        if (CompleteDimensioningData == null)
        {
            return rows;
        }

        // The conditions come from the axis portfolio settings, not from the details result. When
        // they are missing, the empty rows are returned.
        var ambientConditions4Motor = Axis.GetPortfolioSettings().GetAmbientConditions4Motor();
        if (ambientConditions4Motor == null)
        {
            return rows;
        }
        // This only groups the two values. Each is cast to double to build the SZDouble that the
        // row builder takes.
        var mocData = new MotorOperatingConditionsData
        {
            AmbientTemperature = ambientConditions4Motor.CommonConditions.AmbientTemperature,
            InstallationAltitude = ambientConditions4Motor.CommonConditions.InstallationAltitude
        };

        // This new list, not the empty rows, is what callers get back when the guards pass.
        var dataRowList = new DataRowList<CatalogDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
        };
        dataRowList.DataRows = new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_AmbientTemperature",
                new Siemens.Sizer.Significance.SZDouble((double)mocData.AmbientTemperature), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationAltitude",
                new Siemens.Sizer.Significance.SZDouble((double)mocData.InstallationAltitude), null,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LengthMM, FormatHelper.GetCurrentCulture()),
        };
        return dataRowList;
    }

    /// <summary>
    /// Lower-left block: brake rows in a fixed order. They are maximum brake torque, brake torque,
    /// supply voltage, closing time and opening time, each with an under-operating-conditions
    /// column.
    /// </summary>
    public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
    {
        var rows = EmptyData.CollectMotorDataBlockLowerLeft();
        if (FormatHelper == null || MechanicalBrakeDimensioningData == null)
        {
            return rows;
        }

        var catalogData = MechanicalBrakeDimensioningData.MechanicalBrakeCatalogData;
        var brakingDetails = MechanicalBrakeDimensioningData.MechanicalBrakeCheckResult.BrakingDetails;

        // Both the brake catalog data and the braking details are needed. If either is missing, no
        // brake rows are added.
        if (catalogData == null || brakingDetails == null)
        {
            return rows;
        }

        // Defaults to the nominal braking torque and is replaced by BrakingTorqueMax when the
        // catalog defines one. For example, BrakingTorque 10 with no maximum prints 10, while a
        // maximum of 12 prints 12.
        var maxBrakeTorque = catalogData.BrakingTorque.Value;
        if (catalogData.BrakingTorqueMax != null)
        {
            maxBrakeTorque = catalogData.BrakingTorqueMax.Value.Value;
        }

        rows.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorqueMax"),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(maxBrakeTorque, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br,Max"),
            UnderOperatingConditionValue = string.Empty
        });

        // The catalog braking torque is printed beside the speed-derated torque from the brake
        // check, which is the only torque with an operating-condition value.
        rows.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorque"),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(catalogData.BrakingTorque, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br"),
            UnderOperatingConditionValue = FormatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails.SpeedDeratedBrakingTorque, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque), null)
        });

        // The supply voltage is already text and is shown as it is, with no symbol.
        rows.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("ID_Brake_PowerSupplyVoltage"),
            Value = catalogData.SupplyVoltageSetup,
            Symbol = string.Empty,
            UnderOperatingConditionValue = string.Empty
        });

        // Closing time is the sum of the two application times; for example, 20 and 15 print as
        // 35. The operating-condition column instead shows the delay until brake application with
        // " *" appended.
        var closingTime1 = new Siemens.Sizer.Significance.SZDouble(catalogData.BrakeApplicationTime1.Value + catalogData.BrakeApplicationTime2.Value);
        var delayTime = brakingDetails.DelayUntilBrakeApplication;
        var underOperationsConditionValue = FormatHelper.FormatValueUnit(new NumericOutputValue(delayTime, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null);
        underOperationsConditionValue += " *";
        rows.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_ClosingTime"),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(closingTime1, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "1"),
            UnderOperatingConditionValue = underOperationsConditionValue
        });

        // Opening time shows only the catalog release time; its operating-condition column stays
        // empty.
        rows.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_OpeningTime"),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(catalogData.BrakeReleaseTime, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Time), null),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "2"),
            UnderOperatingConditionValue = string.Empty
        });

        return rows;
    }
}

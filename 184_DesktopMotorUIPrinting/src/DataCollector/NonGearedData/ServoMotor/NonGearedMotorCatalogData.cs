/*
 * Fills the printable catalog-data blocks for a non-geared servo motor. It reads the motor-details
 * result held by the base initializer, and the upper-right block also reads the axis portfolio
 * settings. Each block starts as an EmptyCatalogData placeholder. It is filled only when the parts
 * of the result it needs are present; otherwise the placeholder is returned. Rows are built by the
 * injected CatalogDataRowBuilder from text ids, symbols and unit groups, and each one is formatted
 * with the culture from FormatHelper. The two middle blocks are always left as placeholders.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Motor.Infrastructure.Globalization;

namespace Desktop.Motor.UI.Printing.DataCollector.NonGearedData.ServoMotor;

public class NonGearedMotorCatalogData : NonGearedMotorDataInitializer, ICatalogData
{
    /// <summary>
    /// This is an expression-bodied property, so every access creates a new EmptyCatalogData; each
    /// Collect method therefore starts from its own fresh placeholder list.
    /// </summary>
    private EmptyCatalogData EmptyData => new(FormatHelper);

    public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }

    /// <summary>
    /// This and the accessors below walk the null-conditional chain from MotorDetailsResult again
    /// on every read, so each yields null as soon as any link in the chain is missing.
    /// </summary>
    private MotorOperationalData OperationalData => MotorDetailsResult?.CompleteDimensioningData?.ProductData?.OperationalData;

    private MotorBasicData MotorBasicData => MotorDetailsResult?.CompleteDimensioningData?.ProductData?.BasicData;

    private MotorCompleteDimensioningData CompleteDimensioningData => MotorDetailsResult?.CompleteDimensioningData;

    private MotorData4Print MotorData4Print => CompleteDimensioningData?.MotorData4Print;

    private MechanicalBrakeDimensioningData MechanicalBrakeDimensioningData => MotorDetailsResult?.CompleteDimensioningData?.MechanicalBrakeDimensioningData;

    private MotorVoltageData MotorVoltageData => MotorDetailsResult?.MotorVoltageData;

    public NonGearedMotorCatalogData(
        IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, 
        ICatalogDataRowBuilder builder, 
        IConfigurationResultsProviderFactory configResultsProviderFactory, 
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, 
        IFormatHelper formatHelper, 
        ISizerLogging logger, 
        IReadOnlyAxis axis,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory )
        : base(getMotorDetails, configResultsProviderFactory, loadDataProviderFactory, formatHelper, logger, axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
    {
        // The row builder is the only dependency kept here; the motor-details service and the
        // other factories are handed to the base initializer.
        CatalogDataRowBuilder = builder;
    }

    /************************* CATALOG DATA - UPPER LEFT *************************/
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
    {
        var catalogData = EmptyData.CollectMotorDataBlockUpperLeft();

        // OperationalData, MotorBasicData and MotorVoltageData are all dereferenced below without
        // further checks, so the block is filled only when all three are present.
        if (OperationalData == null || MotorBasicData == null || MotorVoltageData == null)
        {
            // Clears the placeholder's heading, so a block returned without data carries no header
            // text.
            catalogData.HeaderText = null;
            return catalogData;
        }

        // Heading
        catalogData.HeaderText = FormatHelper.GetTranslatedText("ID_Motor");

        // Content
        catalogData.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildLocalHeader("ID_Catalog", "ID_Available",
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_StaticTorque",
                OperationalData.StallTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "0"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.StaticTorque_M_0),
                UnitGroupId.GG_Torque,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_StallCurrent", 
                OperationalData.StallCurrent,
                CatalogDataRowBuilder.BuildSymbol("I", "0"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.StallCurrent_I_0),
                UnitGroupId.GG_Current,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_Power",
                OperationalData.RatedPower,
                CatalogDataRowBuilder.BuildSymbol("P", "rated"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.RatedPower_P_rated),
                UnitGroupId.GG_Power,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_RatedSpeed", 
                OperationalData.RatedSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "rated"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.RatedSpeed_n_rated),
                UnitGroupId.GG_Speed,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_RatedTorque", 
                OperationalData.RatedTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "rated"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.RatedTorque_M_rated),
                UnitGroupId.GG_Torque,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_RatedCurrent",
                OperationalData.RatedCurrent,
                CatalogDataRowBuilder.BuildSymbol("I", "rated"),
                CheckValue(MotorData4Print?.MotorDataAdjusted4Print?.RatedCurrent_I_rated),
                UnitGroupId.GG_Current,
                FormatHelper.GetCurrentCulture()),
        });

        // The inverter speed-limit row is added only when MaxSpeedInverter has a value. It sits
        // between rated current and the mechanical maximum speed, and it uses the same n/max
        // symbol as that row. It passes null for the adjusted column, so only one value is shown.
        if (MotorData4Print?.MaxSpeedInverter != null)
        {
            catalogData.DataRows.Add(CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_Max_Speed_inv",
                MotorData4Print?.MaxSpeedInverter,
                CatalogDataRowBuilder.BuildSymbol("n", "max"),
                null,
                UnitGroupId.GG_Speed,
                FormatHelper.GetCurrentCulture()));
        }
        // Unlike the rated rows above, the mechanical speed and torque limits have no adjusted
        // value. The reference-voltage row pairs the catalog reference voltage with the motor
        // terminal voltage. The size row takes its label text id from the axis's motor solution
        // setting and prints the shaft height. Inertia class and cooling method are text rows with
        // an empty second argument.
        catalogData.DataRows.AddRange(new List<CatalogDataRow>()
        {
            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_Max_Speed_mech", 
                OperationalData.MaxSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "max"),
                null,
                UnitGroupId.GG_Speed,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_MaxAvailable_Torque",
                OperationalData.MaxTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "max"),
                null,
                UnitGroupId.GG_Torque,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_ReferenceVoltage",
                CheckValue(OperationalData.ReferenceVoltage),
                CheckValue(MotorVoltageData.MotorTerminalVoltage),
                UnitGroupId.GG_Voltage,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                SpecialUiTexts.GetTextIdForMotorSize(Axis.GetPortfolioSettings()
                    .GetMotorPortfolioSelectionSettings().MotorSolution),
                CheckValue(MotorBasicData.ShaftHeight),
                null,
                UnitGroupId.GG_Length,
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_InertiaClass", 
                MotorBasicData.DeviceVersion, 
                "",
                FormatHelper.GetCurrentCulture()),

            CatalogDataRowBuilder.BuildCatalogDataRow(
                "ID_CoolingMethod", 
                MotorBasicData.CoolingMethod.GetTextId(),
                string.Empty,
                FormatHelper.GetCurrentCulture()),
        });


        return catalogData;
    }

    /************************* CATALOG DATA - MIDDLE LEFT *************************/
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
    {
        // The middle-left block is not filled for this motor type, so the placeholder is returned
        // unchanged.
        return EmptyData.CollectMotorDataBlockMiddleLeft();
    }

    /************************* CATALOG DATA - MIDDLE RIGHT *************************/
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
    {
        // The middle-right block is likewise returned as an unchanged placeholder.
        return EmptyData.CollectMotorDataBlockMiddleRight();
    }

    /************************* OPERATING CONDITION RESULTS - UPPER RIGHT *************************/
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
    {
        // The dimensioning data only decides whether this block is shown at all; the printed
        // values come from the axis settings, not from the motor result.
        if (CompleteDimensioningData == null)
            return EmptyData.CollectMotorDataBlockUpperRight();

        // If the portfolio settings hold no motor ambient conditions, the empty block is returned
        // instead of rows with missing values.
        var ambientConditionsMotor = Axis.GetPortfolioSettings().GetAmbientConditions4Motor();

        if (ambientConditionsMotor == null)
            return EmptyData.CollectMotorDataBlockUpperRight();

        // Temperature and altitude are copied from the common ambient conditions. Each is then
        // wrapped in an SZDouble, so the row builder can format it with its temperature or length
        // unit group.
        var data = new MotorOperatingConditionsData
        {
            AmbientTemperature = ambientConditionsMotor.CommonConditions.AmbientTemperature,
            InstallationAltitude = ambientConditionsMotor.CommonConditions.InstallationAltitude,
        };

        // Heading
        var axisMotorInfoData = new DataRowList<CatalogDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
            DataRows = new List<CatalogDataRow>{
                CatalogDataRowBuilder.BuildCatalogDataRow(
                    "ID_AmbientTemperature",
                    new SZDouble(data.AmbientTemperature),
                    null,
                    UnitGroupId.GG_Temperature,
                    FormatHelper.GetCurrentCulture()),

                CatalogDataRowBuilder.BuildCatalogDataRow(
                    "ID_InstallationAltitude",
                    new SZDouble(data.InstallationAltitude),
                    null,
                    UnitGroupId.GG_Length,
                    FormatHelper.GetCurrentCulture()),
            },
        };

        return axisMotorInfoData;
    }

    /// <summary>
    /// ID_MechanicalBrake
    /// </summary>
    public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
    {
        // This is the empty brake block, which is returned whenever any piece of brake data below
        // is missing.
        var mechanicalBrakeInformation = EmptyData.CollectMotorDataBlockLowerLeft();

        // Both the format helper and the brake dimensioning data are needed for every row, so
        // either one being absent ends the method early.
        if (FormatHelper == null || MechanicalBrakeDimensioningData == null)
            return mechanicalBrakeInformation;

        // Present choice
        var catalog = MechanicalBrakeDimensioningData.MechanicalBrakeCatalogData;
        var details = MechanicalBrakeDimensioningData.MechanicalBrakeCheckResult.BrakingDetails;

        // The catalog values fill the Value column, and the check-result details fill the
        // operating-condition column; both must exist.
        if (catalog == null || details == null)
            return mechanicalBrakeInformation;

        // The maximum braking torque falls back to the catalog braking torque and is replaced by
        // BrakingTorqueMax when that is set. For example, with BrakingTorque 10 and no
        // BrakingTorqueMax, the row shows 10 in torque units.
        var brakeTorqueMax = catalog.BrakingTorque.Value;
        if (catalog.BrakingTorqueMax != null)
        {
            brakeTorqueMax = catalog.BrakingTorqueMax.Value.Value;
        }

        mechanicalBrakeInformation.DataRows.Add(new()
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorqueMax"),
            Value = FormatHelper.FormatValueUnit(new(brakeTorqueMax, UnitGroupId.GG_Torque)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "Br,Max"),
            UnderOperatingConditionValue = string.Empty,
        });

        // This is the one brake row with both columns filled: the catalog braking torque, and the
        // speed-derated braking torque from the check result under operating conditions.
        mechanicalBrakeInformation.DataRows.Add(new()
        {
            Name = FormatHelper.GetTranslatedText("ID_BrakeTorque"),
            Value = FormatHelper.FormatValueUnit(new(catalog.BrakingTorque,UnitGroupId.GG_Torque)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "Br"),
            UnderOperatingConditionValue = FormatHelper.FormatValueUnit(new(details.SpeedDeratedBrakingTorque, UnitGroupId.GG_Torque)),
        });

        // The supply voltage is printed as the catalog's SupplyVoltageSetup value as it stands,
        // with no unit formatting and no symbol.
        mechanicalBrakeInformation.DataRows.Add(new()
        {
            Name = FormatHelper.GetTranslatedText("ID_Brake_PowerSupplyVoltage"),
            Value = catalog.SupplyVoltageSetup,
            Symbol = string.Empty,
            UnderOperatingConditionValue = string.Empty
        });

        // The catalog closing time is the sum of the two application times; for example, 20 and 30
        // print as 50 in time units.
        var brakeClosingTime = new SZDouble(catalog.BrakeApplicationTime1.Value + catalog.BrakeApplicationTime2.Value);
        var brakeClosingTimeAtOperationalCondition =  details.DelayUntilBrakeApplication;
        var underOperatingConditionValue = FormatHelper.FormatValueUnit(new(brakeClosingTimeAtOperationalCondition, UnitGroupId.GG_Time));
        // The operating-condition closing time, taken from DelayUntilBrakeApplication, is
        // formatted first and then has " *" appended, so the marker follows the unit text.
        underOperatingConditionValue += " *";
        mechanicalBrakeInformation.DataRows.Add(new()
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_ClosingTime"),
            Value = FormatHelper.FormatValueUnit(new(brakeClosingTime, UnitGroupId.GG_Time)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "1"),
            UnderOperatingConditionValue = underOperatingConditionValue,
        });

        // The opening time comes straight from the catalog release time and has no
        // operating-condition value.
        mechanicalBrakeInformation.DataRows.Add(new()
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_Brake_OpeningTime"),
            Value = FormatHelper.FormatValueUnit(new(catalog.BrakeReleaseTime, UnitGroupId.GG_Time)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "2"),
            UnderOperatingConditionValue = string.Empty,
        });

        return mechanicalBrakeInformation;
    }
}

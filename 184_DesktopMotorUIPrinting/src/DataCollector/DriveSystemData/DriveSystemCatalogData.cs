/*
 * Fills the printed catalog blocks for a geared motor or drive system, using the drive-system
 * details result, the axis portfolio settings and the gearbox data supplied by the inherited
 * initializer. Each Collect method first reads the pieces it needs. If any piece is missing, it
 * returns the matching EmptyCatalogData block; otherwise it appends rows built through
 * CatalogDataRowBuilder and formatted in FormatHelper's current culture. Most numeric rows pair a
 * catalog value with an adjusted value under operating conditions. The upper-right block instead
 * builds its own list from the ambient conditions, and the lower-left block builds brake rows
 * directly.
 */
using Shared.Motor.Infrastructure.Globalization.TextIds;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

using GeneralGroupIds = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;
namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData;

/// <summary>
/// class that collects the geared motor catalog data for the print job.
/// </summary>
public class DriveSystemCatalogData : DriveSystemDataInitializer, ICatalogData
{
    /// <summary>
    /// Each read constructs a new EmptyCatalogData from the current FormatHelper, so every call
    /// starts from its own placeholder block and its own empty fallback.
    /// </summary>
    private EmptyCatalogData EmptyData => new(FormatHelper);
    /// <summary>
    /// Shared by every Collect method to build row objects and formatted symbols such as "M" with
    /// subscript "rated".
    /// </summary>
    public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }

    /// <summary>
    /// Everything except the row builder is passed to the base initializer, and
    /// auxiliaryInterfacesFactory only contributes its AxisDataForMotorFactory.
    /// </summary>
    public DriveSystemCatalogData(IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult
        > detailsService,
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IDriveSystemBrakingResistorFactory brakingResistorFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        ICatalogDataRowBuilder builder, IFormatHelper formatHelper, ISizerLogging logger, IReadOnlyAxis axis, 
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory
        )
        : base(detailsService, brakingResistorFactory, converterDataProviderForDriveSystemFactory, 
              configResultsProviderFactory, loadDataProviderFactory, auxiliaryInterfacesFactory.AxisDataForMotorFactory, formatHelper, logger, axis,
              configInputBuilderFactory)
    {
        // Kept here because the base constructor does not take the row builder.
        CatalogDataRowBuilder = builder;
    }

    #region ICatalogData methods
    /// <inheritdoc/>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
    {
        // This is read before any of the guards below, so the setting is required even when the
        // method ends up returning the empty block. Its only use is as the operating-condition
        // value of the reference-voltage row.
        var permanentlyDivergentVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage()!.Value;

        // d is the motor's complete dimensioning data; its AdjustedData holds the
        // operating-condition values shown next to the catalog values.
        var d = GetDriveSystemDetailsResult.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;
        var adjMotorData = d?.AdjustedData;
        var data = EmptyData.CollectMotorDataBlockUpperLeft();
        // Each of the four guards returns the block with nothing appended. As a result, the twelve
        // rows below are added either all together or not at all.
        if (adjMotorData == null)
            return data;
        var catalogData = GetDriveSystemDetailsResult.GearedMotorCatalogData;
        if (catalogData == null)
            return data;
        // d cannot be null here, because adjMotorData was read through d?. and has already passed
        // its null check.
        var operationalData = d.ProductData.OperationalData;
        if (operationalData == null)
            return data;
        var basicData = d.ProductData.BasicData;
        if (basicData == null)
            return data;

        // The first row has no name and no value, only the ID_UnderOperatingConditions text id in
        // the third argument, where the other string rows pass string.Empty. Numeric rows pass the
        // catalog value, a symbol, an optional adjusted value and a unit group. A null adjusted
        // value, as for maximum speed and maximum torque, leaves the operating-condition column
        // without a computed value. Rated torque uses the catalog value derated for operating
        // conditions, and speed range falls back to the enum default's text id when no range is
        // set. The motor-size label depends on the selected motor solution, while its value is the
        // shaft height in the length group.
        data.DataRows.AddRange(new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow(string.Empty, string.Empty, TranslationsIds.ID_UnderOperatingConditions, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_RatedPower, catalogData.RatedPower,
                CatalogDataRowBuilder.BuildSymbol("P", "rated"),
                new SZDouble(adjMotorData.RatedPowerAdjusted, 2), GeneralGroupIds.PowerGroup,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_SpeedRange, operationalData.SpeedRange.GetValueOrDefault().GetShortTextId(), string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_RatedSpeed, operationalData.RatedSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "rated"),
                new SZDouble(adjMotorData.RatedSpeedAdjusted), GeneralGroupIds.RotationSpeedGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_RatedTorque, operationalData.RatedTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "rated"),
                new SZDouble(adjMotorData.RatedTorqueFromCatalogDerated), GeneralGroupIds.TorqueGroup,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_MaximumSpeed, catalogData.MaxRotationSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "max"), null,
                GeneralGroupIds.RotationSpeedGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_MaxTorque, operationalData.MaxTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "max"), null,
                GeneralGroupIds.TorqueGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_ReferenceVoltage,
                operationalData.ReferenceVoltage, new SZDouble(permanentlyDivergentVoltage),
                GeneralGroupIds.VoltageGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(
                SpecialUiTexts.GetTextIdForMotorSize(Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings()
                    .MotorSolution), basicData.ShaftHeight, null, GeneralGroupIds.LengthGroup,
                FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Version, basicData.DeviceVersion, string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_NumberOfPoles, basicData.NumberOfPoles.ToString(), string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_CoolingMethod, basicData.CoolingMethod.GetTextId(), string.Empty, FormatHelper.GetCurrentCulture())
        });
        return data;
    }



    /// <inheritdoc/>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
    {
        // Gearbox data is optional for a drive system; without it only the empty middle-left block
        // is returned.
        var gearData = GetDriveSystemDetailsResult?.GearedMotorOrDriveSystemData?.GearBoxData;
        var data = EmptyData.CollectMotorDataBlockMiddleLeft();
        if (gearData == null)
            return data;
        // The new rows are appended after whatever rows the empty block already contains.
        var list = data.DataRows;
        var dataToAdd = new List<CatalogDataRow>();


        // Both the catalog service factor and the adjusted service factor are optional, and each
        // is passed as null when it is absent. The row uses default(UnitGroupId) rather than a
        // physical unit group.
        dataToAdd.Add(CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Printing_Gearbox_Service_Factor, gearData.ServiceFactor.HasValue ? new SZDouble(gearData.ServiceFactor.Value) : null,
            CatalogDataRowBuilder.BuildSymbol("f", "B"), gearData.ServiceFactorAdjusted.HasValue ? new SZDouble(gearData.ServiceFactorAdjusted.Value) : null, default(UnitGroupId), FormatHelper.GetCurrentCulture()));
        // Output torque and output speed are wrapped directly, so these two rows always carry both
        // a catalog value and an adjusted value.
        dataToAdd.Add(CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_GearRatio_RatedOutputTorque, new SZDouble(gearData.OutputTorque),
            CatalogDataRowBuilder.BuildSymbol("M", "2"),
            new SZDouble(gearData.OutputTorqueAdjusted), GeneralGroupIds.TorqueGroup, FormatHelper.GetCurrentCulture()));
        dataToAdd.Add(CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_GearRatio_RatedOutputSpeed, new SZDouble(gearData.OutputSpeed),
        CatalogDataRowBuilder.BuildSymbol("n", "2"),
            new SZDouble(gearData.OutputSpeedAdjusted), GeneralGroupIds.RotationSpeedGroup, FormatHelper.GetCurrentCulture()));
        list.AddRange(dataToAdd);
        return data;
    }


    /// <inheritdoc/>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
    {
        // The mounting position comes from the geared dimensioning specifications read from the
        // axis and motor adapters, not from the details result.
        var result = new ServiceInputReaderFromAdapter(Axis, Motor).ReadGearedDimensioningSpecifications();
        var gearData = GetDriveSystemDetailsResult?.GearedMotorOrDriveSystemData?.GearBoxData;
        var data = EmptyData.CollectMotorDataBlockMiddleRight();
        // All three inputs must be present; if any one is missing, none of the nine gearbox rows
        // is added.
        if (gearData == null || result?.MotorDimSpecs == null || result?.GearedSpecificDimSpecs == null)
            return data;
        var dataRows = data.DataRows;
        // The ratio is formatted to a string first and goes through the string-value overload. The
        // mounting-position enum name is used as a translation key. When shaft length or shaft
        // diameter is missing, it becomes -1 through ?? and is printed as -1 in the length group.
        var dataToAdd = new List<CatalogDataRow>
        {
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Gearbox, gearData.ShortType, string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRowWithStringValue(TranslationsIds.ID_GearboxRatio,
                FormatHelper.FormatValueUnit(new NumericOutputValue(gearData.Ratio, 2)),
                CatalogDataRowBuilder.BuildSymbol("i", string.Empty), FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Printing_GearboxStages, gearData.Stages.ToString(), string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_RatedOutputTorque, gearData.RatedOutputTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "2rated"), null, GeneralGroupIds.TorqueGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Printing_MaxOutputTorqueEmergencyOff, gearData.EmergencyOutputTorque,
                CatalogDataRowBuilder.BuildSymbol("M", "2Em.Off"), null, GeneralGroupIds.TorqueGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_MaxInputSpeed, gearData.MaxInputSpeed,
                CatalogDataRowBuilder.BuildSymbol("n", "1max"), null,
                GeneralGroupIds.RotationSpeedGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_Mounting_Position,
                FormatHelper.GetTranslatedText(result.GearedSpecificDimSpecs.MountingPosition.ToString()),
                string.Empty, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_Printing_ShaftLength", new SZDouble(gearData.ShaftLength ?? -1),
                null, GeneralGroupIds.LengthGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow("ID_MechanicalUtilization_ShaftDiameter", new SZDouble(gearData.ShaftDiameter ?? -1),
                null, GeneralGroupIds.LengthGroup, FormatHelper.GetCurrentCulture()),
        };
        // Rows are appended in the listed order, so gearbox type, ratio and stages always come
        // first.
        dataRows.AddRange(dataToAdd);
        return data;
    }

    /// <inheritdoc/>
    public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
    {
        // Without geared motor or drive-system data, the block stays empty even if ambient
        // conditions are set.
        if (GetDriveSystemDetailsResult?.GearedMotorOrDriveSystemData == null)
        {
            return EmptyData.CollectMotorDataBlockUpperRight();
        }

        var portfolioSettings = Axis.GetPortfolioSettings();
        // The motor's ambient conditions supply the only two values in this block.
        var ambientConditions = portfolioSettings.GetAmbientConditions4Motor();
        if (ambientConditions == null)
        {
            return EmptyData.CollectMotorDataBlockUpperRight();
        }

        // Copies the common ambient temperature and installation altitude into an intermediate
        // object before they are wrapped as SZDouble.
        var motorOperatingConditionsData = new MotorOperatingConditionsData
        {
            AmbientTemperature = ambientConditions.CommonConditions.AmbientTemperature,
            InstallationAltitude = ambientConditions.CommonConditions.InstallationAltitude,
        };

        // Unlike the other blocks, this one is built from a new list with its own translated
        // header instead of extending EmptyData's rows.
        var data = new DataRowList<CatalogDataRow>();
        data.HeaderText = FormatHelper.GetTranslatedText(TranslationsIds.ID_Printing_OperatingConditions);
        // Ambient temperature uses the temperature-interval group, and altitude uses the length
        // group; neither row has an adjusted value.
        data.DataRows = new List<CatalogDataRow>()
        {
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_AmbientTemperature,
                new SZDouble(motorOperatingConditionsData.AmbientTemperature), null,
                GeneralGroupIds.TemperatureIntervalGroup, FormatHelper.GetCurrentCulture()),
            CatalogDataRowBuilder.BuildCatalogDataRow(TranslationsIds.ID_InstallationAltitude,
                new SZDouble(motorOperatingConditionsData.InstallationAltitude), null,
                GeneralGroupIds.LengthGroup, FormatHelper.GetCurrentCulture()),
        };

        return data;
    }

    /// <inheritdoc/>
    public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
    {
        // The brake data sits three optional levels deep, and any missing level yields null.
        var brakeDimensioningData =
            GetDriveSystemDetailsResult?.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;

        // FormatHelper is checked here because the brake rows below format their values directly
        // through it instead of through the row builder.
        if (FormatHelper == null || brakeDimensioningData == null)
            return EmptyData.CollectMotorDataBlockLowerLeft();

        var motorBrakeCatalogData = brakeDimensioningData.MechanicalBrakeCatalogData;
        // This may be null when there is no check result; the operating-condition values below are
        // then built from null.
        var motorBrakeDimensioningResult = brakeDimensioningData.MechanicalBrakeCheckResult?.BrakingDetails;
        var data = EmptyData.CollectMotorDataBlockLowerLeft();

        if (motorBrakeCatalogData == null)
            return data;

        // innoVac starts as the nominal braking torque and is replaced by the maximum braking
        // torque when that is present. For example, with no BrakingTorqueMax, the maximum row and
        // the nominal row show the same catalog torque.
        var innoVac = motorBrakeCatalogData.BrakingTorque.Value;
        if (motorBrakeCatalogData.BrakingTorqueMax != null)
        {
            innoVac = motorBrakeCatalogData.BrakingTorqueMax.Value.Value;
        }

        // The maximum-torque row has no operating-condition value.
        data.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText(TranslationsIds.ID_BrakeTorqueMax),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(innoVac, GeneralGroupIds.TorqueGroup)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br,Max"),
            UnderOperatingConditionValue = string.Empty,
        });
        // The operating-condition value is the speed-derated braking torque from the brake check.
        data.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText(TranslationsIds.ID_BrakeTorque),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorBrakeCatalogData.BrakingTorque, GeneralGroupIds.TorqueGroup)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("M", "1Br"),
            UnderOperatingConditionValue = FormatHelper.FormatValueUnit(new NumericOutputValue(motorBrakeDimensioningResult?.SpeedDeratedBrakingTorque, GeneralGroupIds.TorqueGroup)),
        });
        // The supply voltage setup is already text, so it is shown unformatted and without a
        // symbol.
        data.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText(TranslationsIds.ID_Brake_PowerSupplyVoltage),
            Value = motorBrakeCatalogData.SupplyVoltageSetup,
            Symbol = string.Empty,
            UnderOperatingConditionValue = string.Empty,
        });
        // The catalog application time t1 is the sum of the two application-time parts. For
        // example, parts of 0.02 and 0.015 give 0.035.
        var ti1 = new SZDouble(motorBrakeCatalogData.BrakeApplicationTime1.Value + motorBrakeCatalogData.BrakeApplicationTime2.Value);
        var ti1Op = motorBrakeDimensioningResult?.DelayUntilBrakeApplication;
        var ti1OpDisplayed = FormatHelper.FormatValueUnit(new NumericOutputValue(ti1Op, GeneralGroupIds.TimeSpanGroup));
        // The literal " *" marker is appended after formatting, so it appears even when the delay
        // value is missing.
        ti1OpDisplayed += " *";
        data.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText(TranslationsIds.ID_Brake_ApplicationTime),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(ti1, GeneralGroupIds.TimeSpanGroup)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "1"),
            UnderOperatingConditionValue = ti1OpDisplayed,
        });
        // The release time row has no operating-condition value. It is the last of the five brake
        // rows.
        data.DataRows.Add(new MechanicalBrakeRow
        {
            Name = FormatHelper.GetTranslatedText(TranslationsIds.ID_Brake_DisconnectionTime),
            Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorBrakeCatalogData.BrakeReleaseTime, GeneralGroupIds.TimeSpanGroup)),
            Symbol = CatalogDataRowBuilder.BuildSymbol("t", "2"),
            UnderOperatingConditionValue = string.Empty,
        });

        return data;
    }

    #endregion ICatalogData methods
}

/*
 * Builds a display model of a geared motor or drive system from one of three inputs: the combined
 * geared-motor/drive-system data, a geared-motor details result, or a drive-system details result.
 * The two details-result constructors pass the data held in the result to the data constructor and
 * then keep the result itself. CreateMotorModel first returns a minimal model when a kept result
 * reports the product as not in the database. Otherwise it fills the model through a fixed chain
 * of setters covering basic motor data, operational data, gearbox data, dimensioning state and
 * configuration-change markers. For worm gearboxes, several motor and gearbox values come from
 * systemic data instead of catalog data.
 */
using System;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Siemens.Sizer.Significance;
using CompareDouble = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.Common.Models.Factory;

/// <summary>
/// All inputs are stored in readonly fields by the constructors, so one factory instance produces
/// models from one fixed set of data each time CreateMotorModel is called.
/// </summary>
public class GearedModelFactory : UIModelFactory
{
    /// <summary>
    /// Set only by the geared-motor details constructor and null otherwise; read for the
    /// not-in-database shortcut, the successor flag, operational-data availability and
    /// configuration changes.
    /// </summary>
    private readonly GetGearedMotorDetailsResult _detailsResultA;
    /// <summary>
    /// Set only by the drive-system details constructor and null otherwise; read for its own
    /// not-in-database shortcut and, as a fallback, for configuration changes.
    /// </summary>
    private readonly GetDriveSystemDetailsResult _detailsResultB;
    /// <summary>
    /// Null when a details constructor received a null result, because the chained call passes the
    /// data with a null-conditional access.
    /// </summary>
    private readonly GearedMotorOrDriveSystemData _gearedMotorOrDriveSystemData;
    private readonly ISizerGlobalization _globalization;
    private readonly UIModelAccessFlags _uiFlags;
    /// <summary>
    /// Stays null when the factory is built from a drive-system details result, since that
    /// constructor passes null.
    /// </summary>
    private readonly IFeatureToggleState? _featureToggleState;
    /// <summary>
    /// Passed to the efficiency-class text lookup together with the EU, US and China classes of the
    /// product.
    /// </summary>
    private readonly EfficiencyClass _dimSpecEfficiencyClass;

    /// <summary>
    /// Constructor used directly for raw data and as the common target of the two details
    /// constructors; it leaves _detailsResultB at its default null.
    /// </summary>
    public GearedModelFactory(
        GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData,
        UIModelAccessFlags itemsUiFlags,
        EfficiencyClass dimSpecEfficiencyClass,
        ISizerGlobalization globalization,
        IFeatureToggleState? featureToggleState)
    {
        _globalization = globalization;
        _gearedMotorOrDriveSystemData = gearedMotorOrDriveSystemData;
        _detailsResultA = null;
        _uiFlags = itemsUiFlags;
        _dimSpecEfficiencyClass = dimSpecEfficiencyClass;
        _featureToggleState = featureToggleState;
    }

    /// <summary>
    /// The chained constructor runs first and sets _detailsResultA to null, so the assignment in
    /// this body is what keeps the result.
    /// </summary>
    public GearedModelFactory(
        GetGearedMotorDetailsResult detailsResult,
        UIModelAccessFlags itemsUiFlags,
        EfficiencyClass dimSpecEfficiencyClass,
        ISizerGlobalization globalization,
        IFeatureToggleState? featureToggleState)
        : this(detailsResult?.GearedMotorData,
            itemsUiFlags,
            dimSpecEfficiencyClass,
            globalization,
            featureToggleState)
    {
        // Runs after the chained constructor has set this field to null, so the stored result is
        // the final value.
        _detailsResultA = detailsResult;
    }

    /// <summary>
    /// Passes null feature toggle state, so this path never has one.
    /// </summary>
    public GearedModelFactory(
        GetDriveSystemDetailsResult detailsResult,
        UIModelAccessFlags itemsUiFlags,
        EfficiencyClass dimSpecEfficiencyClass,
        ISizerGlobalization globalization)
        : this(detailsResult?.GearedMotorOrDriveSystemData,
            itemsUiFlags,
            dimSpecEfficiencyClass,
            globalization,
            null)
    {
        _detailsResultB = detailsResult;
    }


    /// <summary>
    /// Two early returns produce a minimal model when a details result reports the product as
    /// unavailable; otherwise the full model is built, or only flags and globalization when there
    /// is no data.
    /// </summary>
    public override UIBaseTypeModel CreateMotorModel()
    {
        var res = new UIBaseTypeModel
        {
            Flags = _uiFlags
        };

        // Any availability other than true takes this shortcut; the model then holds only the
        // flags, the id built from the data id, the hyphenated order number and the series, and
        // Globalization stays unset.
        if (_detailsResultA != null && _detailsResultA.ProductAvailableInDatabase != true)
        {
            res.ProductAvailableInDatabase = false;
            res.UiMotorProductId = new UIMotorProductId(_detailsResultA.DataId, null);
            res.OrderNumber = ArticleWithQuantity.AddHyphens(_detailsResultA.OrderNumber);
            res.Series = _detailsResultA.Series;
            return res;
        }

        // Unlike the check above, this one needs an explicit false; the order number is derived
        // from the base type order number of the motor product data id.
        if (_detailsResultB != null && _detailsResultB.IsProductAvailableInDatabase == false)
        {
            res.ProductAvailableInDatabase = false;
            res.UiMotorProductId = new UIMotorProductId(_detailsResultB.MotorProductDataId, null);
            res.OrderNumber =
                ArticleWithQuantity.AddHyphens(_detailsResultB.MotorProductDataId.GetBaseTypeOrderNumber());
            res.Series = _detailsResultB.series;
            return res;
        }


        // Set only after both shortcuts; SetDimensioningState later reads res.Globalization to
        // create the image provider.
        res.Globalization = _globalization;

        // Without data the model keeps only flags and globalization and has no product id.
        if (_gearedMotorOrDriveSystemData == null)
        {
            res.ProductAvailableInDatabase = false;
        }
        else
        {
            // Database availability comes from the dimensioning status and is true only when that
            // check is Ok.
            res.ProductAvailableInDatabase = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData
                                                 .DimensioningStatus.OkProductAvailableInDatabase ==
                                             ValidationResult.Ok;
            // The id combines the motor data id, the connection (Star when no operational data
            // exists), the full gearbox order number and an empty final argument, paired with the
            // assumed FC series info.
            res.UiMotorProductId = new UIMotorProductId(new MotorProductDataId(
                    _gearedMotorOrDriveSystemData.MotorDataId,
                    _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                        ?.Connection ?? Connection.Star,
                    _gearedMotorOrDriveSystemData.GearBoxFullOrderNumber,
                    "")
                , _gearedMotorOrDriveSystemData.AssumedFcSeriesInfo);

            // Each setter writes its own set of properties on res; SetMotorOperationalData reads
            // res.Flags, which is set when the model is created.
            SetMotorBasicData(res);
            SetMotorOperationalData(res);
            SetGearboxData(res);
            SetDimensioningState(res);
            SetChangedByConfigInfos(res);

            // Only a geared-motor details result can mark a successor product; every other input
            // gives false.
            res.HasSuccessorProduct = _detailsResultA?.HasSuccessorProduct ?? false;
        }

        return res;
    }

    private void SetMotorBasicData(UIBaseTypeModel res)
    {
        // If any link in this chain is null, series, order number and the other basic fields stay
        // unset.
        var basicData = _gearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.ProductData?.BasicData;
        if (basicData != null)
        {
            res.Series = basicData.SeriesName;
            // The order number includes short options and comes from the top-level data, not from
            // the basic data checked above.
            res.OrderNumber = ArticleWithQuantity.AddHyphens(_gearedMotorOrDriveSystemData.OrdernumberInclShortOptions);
            res.ShaftHeight = new NumericOutputValue(basicData.ShaftHeight, UnitGroupId.Length);
            res.NumberOfPoles = basicData.NumberOfPoles.ToString();
            res.DeviceVersion = basicData.DeviceVersion;
            res.InternalMotorType = basicData.InternalMotorType;
            res.CoolingMethod = basicData.CoolingMethod.GetTextId();
        }
    }

    private void SetMotorOperationalData(UIBaseTypeModel res)
    {
        // The flag from a geared-motor details result wins; when that result or its flag is null,
        // the product data flag is used.
        res.IsOperationalDataAvailable = _detailsResultA?.IsOperationalDataAvailable ??
                                         _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                                             .IsOperationalDataAvailable;

        // All outputs start as null, and the efficiency class starts as the text for None, so
        // unavailable operational data yields empty output values rather than stale ones.
        res.MotorFrequency = null;
        SZDouble? ratedPower = null;
        SZDouble? ratedPowerCatalog = null;
        SZDouble? ratedTorque = null;
        SZDouble? maxTorque = null;
        SZDouble? stallTorque = null;
        SZDouble? ratedSpeed = null;
        SZDouble? maxSpeed = null;
        double? ratedCurrentAdj = null;
        double? maxCurrentAdj = null;
        SZDouble? stallCurrent = null;
        var efficiencyClass = EfficiencyClass.None.GetTextId();
        string inverterMounting = null;
        string speedRange = null;
        if (res.IsOperationalDataAvailable)
        {
            // Worm gearboxes take rated power, rated torque, rated speed, stall torque and stall
            // current from systemic data at the gearbox input; other categories take them from the
            // motor's operational data.
            if (_gearedMotorOrDriveSystemData.GearboxCategory == GearboxCategory.Worm)
            {
                ratedPower = _gearedMotorOrDriveSystemData.SystemicData.SystemicDataAtGearboxInput.RatedPower;
                ratedTorque = _gearedMotorOrDriveSystemData.SystemicData.SystemicDataAtGearboxInput.RatedTorqueM1;
                ratedSpeed = _gearedMotorOrDriveSystemData.SystemicData.SystemicDataAtGearboxInput.RatedSpeedN1;
                stallTorque = _gearedMotorOrDriveSystemData.SystemicData.SystemicDataAtGearboxInput.TorqueM1AtSpeed0;
                stallCurrent = _gearedMotorOrDriveSystemData.SystemicData.SystemicDataAtGearboxInput.StallCurrent;
            }
            else
            {
                ratedPower = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .RatedPower;
                ratedTorque = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .RatedTorque;
                ratedSpeed = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .RatedSpeed;
                stallTorque = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .StallTorque;
                stallCurrent = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                    .OperationalData.StallCurrent;
            }

            // Frequency, connection, catalog power, adjusted maximum and rated values and
            // efficiency texts come from the motor data for every gearbox category.
            res.MotorFrequency = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                .OperationalData.Frequency;
            res.MotorConnection = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                .OperationalData.Connection.GetTextId();

            ratedPowerCatalog = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                .OperationalData.RatedPowerCatalog;
            maxTorque = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData.MaxTorque;
            maxSpeed = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData.MaxSpeedWithVpm;
            maxCurrentAdj = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData
                .MaxCurrentAdjusted;
            ratedCurrentAdj = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData
                .RatedCurrentAdjusted;

            // Builds the short efficiency text from the EU, US and China classes of the product,
            // guided by the efficiency class of the dimensioning specification.
            efficiencyClass = _dimSpecEfficiencyClass.GetShortTextForAllClassSystems(
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData.EfficiencyClassEu,
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .EfficiencyClassUs,
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                    .EfficiencyClassChina, _globalization);
            // Both texts remain null when the product has no inverter mounting or speed range.
            inverterMounting = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                .OperationalData.InverterMounting?.GetTextId();
            speedRange = _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                .SpeedRange?.GetShortTextId();
        }


        // Rated power is shown with the catalog power only when catalog power exists, the motor
        // frequency equals 87 or 104 by the tolerance compare, and the item is not a drive system.
        // For example, 87 with catalog power present on a motor shows both values separated by a
        // comma, while 50 shows rated power alone.
        res.RatedPowerCatalog = new NumericOutputValue(ratedPowerCatalog, UnitGroupId.Power);
        if (res.RatedPowerCatalog.DomainValue == null ||
            (!CompareDouble.IsEqual(res.MotorFrequency?.Value, 87) &&
             !CompareDouble.IsEqual(res.MotorFrequency?.Value, 104)) || res.Flags.IsDriveSystem)
        {
            res.DisplayRatedPower = new NumericOutputValue(ratedPower, UnitGroupId.Power);
        }
        else
        {
            res.DisplayRatedPower = new NumericOutputValue(ratedPowerCatalog, ratedPower, UnitGroupId.Power,
                Separator.Comma, null);
        }

        // Each value is wrapped with its unit group; null inputs from the unavailable case are
        // wrapped as they are.
        res.RatedTorque = new NumericOutputValue(ratedTorque, UnitGroupId.Torque);
        res.MaxTorque = new NumericOutputValue(maxTorque, UnitGroupId.Torque);
        res.StallTorque = new NumericOutputValue(stallTorque, UnitGroupId.Torque);
        res.RatedSpeed = new NumericOutputValue(ratedSpeed, UnitGroupId.Speed);
        res.MaxSpeed = new NumericOutputValue(maxSpeed, UnitGroupId.Speed);
        res.RatedCurrent = new NumericOutputValue(ratedCurrentAdj, UnitGroupId.Current);
        res.MaxCurrent = new NumericOutputValue(maxCurrentAdj, UnitGroupId.Current);
        res.StallCurrent = new NumericOutputValue(stallCurrent, UnitGroupId.Current);

        res.EfficiencyClass = efficiencyClass;
        res.InverterMounting = inverterMounting;
        res.SpeedRange = speedRange;
    }

    private void SetGearboxData(UIBaseTypeModel res)
    {
        // Without gearbox data none of the gearbox fields, ratio, inertia or stage count are set.
        var gearBoxData = _gearedMotorOrDriveSystemData?.GearBoxData;
        if (gearBoxData != null)
        {
            res.GearBoxShortType = gearBoxData.ShortType;

            res.GearBoxRatio = new NumericOutputValue(gearBoxData.Ratio, 2L);
            // For worm gearboxes the stall output torque is the systemic output torque at speed
            // zero; otherwise the gearbox's own stall output torque is used.
            if (_gearedMotorOrDriveSystemData.GearboxCategory == GearboxCategory.Worm)
            {
                res.GearBoxStallOutputTorque = new NumericOutputValue(_gearedMotorOrDriveSystemData?.SystemicData
                    ?.SystemicDataAtGearboxOutput?.TorqueM2AtSpeed0, UnitGroupId.Torque);
            }
            else
            {
                res.GearBoxStallOutputTorque =
                    new NumericOutputValue(gearBoxData.StallOutputTorque, UnitGroupId.Torque);
            }

            res.GearBoxDynamicMaxOutputTorque =
                new NumericOutputValue(gearBoxData.MaxDynamicOutputTorque, UnitGroupId.Torque);
            // Maximum required speed is the maximum load speed from the motor dimensioning
            // results, not a gearbox value.
            res.MaxRequiredSpeed = new NumericOutputValue(
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadSpeed,
                UnitGroupId.Speed);
            res.GearBoxEmergencyStopOutputTorque =
                new NumericOutputValue(gearBoxData.EmergencyOutputTorque, UnitGroupId.Torque);
            res.GearBoxOutputTorque = new NumericOutputValue(gearBoxData.OutputTorque, UnitGroupId.Torque);
            res.RatedGearBoxOutputTorque =
                new NumericOutputValue(gearBoxData.RatedOutputTorque, UnitGroupId.Torque);
            res.MaxGearBoxOutputTorque = new NumericOutputValue(gearBoxData.MaxOutputTorque, UnitGroupId.Torque);
            res.ServiceFactor = new NumericOutputValue(gearBoxData.ServiceFactor, UnitGroupId.Unspecified);
            res.GearBoxOutputSpeed = new NumericOutputValue(gearBoxData.OutputSpeed, UnitGroupId.Speed);
            res.MaxGearBoxOutputSpeed = new NumericOutputValue(gearBoxData.MaxOutputSpeed, UnitGroupId.Speed);
            // Inertia is the sum of internal inertias, shown in the same catalog unit that
            // SetChangedByConfigInfos uses for the inertia tooltip.
            res.Inertia = new NumericOutputValue(
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.SumOfInternalInertia,
                UnitGroupId.Inertia, null,
                unitId: UnitId.Catalog_MassMomentOfInertia5_ROUND_hPower);
            res.InertiaRatio = new NumericOutputValue(
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.InertiaRatio,
                UnitGroupId.Unspecified);
            res.GearboxStages = gearBoxData.Stages;
        }
    }

    /// <summary>
    /// Combines the overall sum status, motor dimensioning status, gearbox status, braking
    /// applicability, current calculability and service factor status into one icon and tooltip
    /// text id; missing braking or current results count as Unknown.
    /// </summary>
    private void SetDimensioningState(UIBaseTypeModel res)
    {
        var gearboxDimensioningState = CreateGearBoxDimensioningStatus();

        var imageProvider = new MotorImageProvider(res.Globalization);
        (res.DimensioningStateIcon, res.StateIconTooltipTextId) =
            imageProvider.GetDimensioningIcon4MotorAndGearBoxState(
                _gearedMotorOrDriveSystemData.Ok_SumStatus,
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningStatus,
                gearboxDimensioningState,
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult
                    ?.Ok_Applicability ?? ValidationResult.Unknown,
                _gearedMotorOrDriveSystemData.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad
                    ?.Ok_CurrentCalculable ?? ValidationResult.Unknown,
                ValidationResult.Unknown,
                _gearedMotorOrDriveSystemData.OkServiceFactor);
    }

    /// <summary>
    /// Complete gearboxes use the gearbox status stored in the data; all other categories get a
    /// status assembled from planetary gearbox results.
    /// </summary>
    private GearBoxDimensioningStatus CreateGearBoxDimensioningStatus()
    {
        GearBoxDimensioningStatus gearBoxDimensioningStatus;
        if (_gearedMotorOrDriveSystemData.GearboxCategory == GearboxCategory.Komplett)
        {
            gearBoxDimensioningStatus = _gearedMotorOrDriveSystemData.GearBoxDimensioningStatus;
            _ = _gearedMotorOrDriveSystemData.GearBoxDimensioningStatus.Mechanical
                .Ok_Gear_MechanicalUtilizationOutputShaft;
        }
        else
        {
            // Missing planetary results are not checked (Irrelevant) for torque, emergency-off
            // torque, input speed and the special state. The fifth mechanical check (Hydra) is
            // always Irrelevant.
            gearBoxDimensioningStatus = new GearBoxDimensioningStatus(
                new GearBoxMechDimensioningStatus(
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status ??
                    ValidationResult.Irrelevant,
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorqueEmergencyOff
                        ?.Status ?? ValidationResult.Irrelevant,
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status ??
                    ValidationResult.Irrelevant,
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.PlanetarySpecialState ??
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant),
                new GearboxDimSpecsAndPortfolioStatus(
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DimensioningStatusDimSpecs,
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DimensioningStatusPortfolioSettings,
                    _gearedMotorOrDriveSystemData?.PlanetaryGearboxResults?.DimensioningStatusEnvironment)
            );
        }

        return gearBoxDimensioningStatus;
    }

    /// <summary>
    /// The markers are reset first so that an item without configuration changes always shows none;
    /// the geared-motor result is preferred over the drive-system result.
    /// </summary>
    private void SetChangedByConfigInfos(UIBaseTypeModel res)
    {
        res.MaxSpeedModifiedByConfig = false;
        res.MaxSpeedModifiedByConfigTooltip = null;
        res.InertiaModifiedByConfig = false;
        res.InertiaModifiedByConfigTooltip = null;

        var configurationChanges = _detailsResultA?.ConfigurationChanges ?? _detailsResultB?.ConfigurationChanges;
        // Models built from raw data have neither details result, so they always return here with
        // the reset values.
        if (configurationChanges == null)
        {
            return;
        }

        // Max speed is reported in a catalog angular velocity unit, while inertia goes through
        // unit conversion in the inertia group and the same catalog unit as res.Inertia.
        var unitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
        (res.MaxSpeedModifiedByConfig, res.MaxSpeedModifiedByConfigTooltip) =
            ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                configurationChanges.MaxSpeedChangeByConfigInfo,
                UnitId.Catalog_AngularVelocity1_ROUND_hPower,
                _globalization,
                unitGlobalization);

        (res.InertiaModifiedByConfig, res.InertiaModifiedByConfigTooltip) =
            ModifiedByConfigTooltipHelper.GetChangedByConfigInformationWithUnitConversion(
                configurationChanges.InertiaChangeByConfigInfo,
                UnitId.Catalog_MassMomentOfInertia5_ROUND_hPower,
                UnitGroupId.Inertia,
                _globalization,
                unitGlobalization);
    }
}

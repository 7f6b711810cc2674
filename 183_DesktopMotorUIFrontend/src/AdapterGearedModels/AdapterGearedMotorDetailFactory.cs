/*
 * Turns the result of an adapter geared motor dimensioning run into display rows
 * (SuitabilityDetailModel and DetailModel) for the motor, the gearbox with its adapter, and the
 * mechanical brake. Every row builder reads the same result snapshot through a set of
 * null-propagating shortcut properties. Most builders are gated by one availability check, and
 * fall back to a "not available" row with an Unknown icon while a result is pending, has failed,
 * or the product is not in the database. Public methods collect the rows in a fixed display order,
 * and most of them drop rows that came back null. Numbers are shown through the unit
 * globalization, so each value and its limit share one unit.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Frontend.Common.Models;
using Cyravex;
using Cyravex.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Frontend.AdapterGearedModels
{
    /// <summary>
    /// The factory keeps no mutable state of its own, because all of its properties are get-only
    /// and set in the constructor. A new instance is needed whenever the dimensioning result, the
    /// ambient conditions or the pending and error flags change.
    /// </summary>
    public sealed class AdapterGearedMotorDetailFactory : DetailFactory, IGearedDetailFactory
    {
        /// <summary>
        /// Percentage limit that every gearbox mechanical utilization row is checked against, so a
        /// utilization of 100 or more sits at or over the limit.
        /// </summary>
        private const int UtiliationLimit = 100;

        /// <summary>
        /// Root of all data read by this class. Every shortcut property below walks down from it
        /// with null propagation, so a null result gives null for all of them instead of throwing.
        /// </summary>
        private GetAdapterGearedMotorDetailsResult GetMotorDetailsResult { get; }
        private AmbientConditionsMotor MotorAmbientConditions { get; }
        private GearedDimensioningSpecifications DimensioningSpecifications { get; }
        /// <summary>
        /// Controls whether CreateBearingLifetimeModels adds any bearing lifetime rows, both the
        /// real rows and the pending placeholders.
        /// </summary>
        private bool IsEnableBearingLifetime { get; }

        /// <summary>
        /// The shortcuts that follow are computed on every access and are never cached. A row
        /// builder therefore always sees the current state of the result object it was given.
        /// </summary>
        private AdapterGearedMotorData MotorData => GetMotorDetailsResult?.GearedMotorData;
        private GearBoxData GearBoxData => MotorData?.GearBoxData;
        private GearBoxAdapterProductData AdapterData => MotorData?.AdapterProductData;
        private MotorDimensioningStatus DimStatusMotor => MotorData?.MotorCompleteDimensioningData?.DimensioningStatus;
        private GearBoxDimensioningStatus DimStatusGearbox => MotorData?.GearBoxDimensioningStatus;
        private GearBoxAdapterDimensioningStatus DimStatusAdapter => MotorData?.AdapterDimensioningStatus;
        private MotorCompleteDimensioningData MotorDimResults => MotorData?.MotorCompleteDimensioningData;
        private GearBoxDimensioningResults GearboxDimResults => MotorData?.GearBoxDimensioningResults;
        private GearedMotorCatalogData MotorCatalogData => GetMotorDetailsResult?.GearedMotorCatalogData;
        private MotorVoltageData MotorVoltageData => GetMotorDetailsResult?.MotorVoltageData;
        private RotaryMotorDimensioningResults ConnectedMotorDimResults => MotorDimResults?.DimensioningResults;
        private GearBoxAndAdapterCombinedDetailsResults CombinedResults => MotorData?.CombinedDetailsResults;
        private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorDimResults?.ElectricalBrakingChecksResult;
        /// <summary>
        /// One unit converter for each factory instance. It turns SZDouble values into display
        /// strings plus the unit id that suits them best.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Shared gate for the suitability rows. It needs a finished, error-free run, and
        /// ProductAvailableInDatabase must be exactly true, so a null result or a null flag counts
        /// as not available.
        /// </summary>
        private bool IsSuitabilityDataAvailable => !_isPending && !_errorOccurred && GetMotorDetailsResult?.ProductAvailableInDatabase == true;

        /// <summary>
        /// Reads the product data without null propagation, so it throws when MotorDimResults or
        /// ProductData is null. Callers read it only after IsSuitabilityDataAvailable or a
        /// GearedMotorData check.
        /// </summary>
        private MotorTechnology MotorTechnology
        {
            get { return MotorDimResults.ProductData.BasicData.MotorTechnology; }
        }

        /// <summary>
        /// Like MotorTechnology, this has no null guard. GetSuitabilityData evaluates Type.HasFlag
        /// only after checking GearedMotorData != null in the same condition, and relies on
        /// &amp;&amp; short-circuiting for that.
        /// </summary>
        private Shared.Motor.DomainModel.Enums.Type Type
        {
            get { return MotorDimResults.ProductData.BasicData.Type; }
        }

        /// <summary>
        /// The pending flag, the error flag and the globalization go to the base class. The
        /// remaining inputs are stored for the row builders, which read them later and do not
        /// validate them here.
        /// </summary>
        public AdapterGearedMotorDetailFactory(bool isPending, bool errorOccurred, GetAdapterGearedMotorDetailsResult getMotorDetailsResult, AmbientConditionsMotor motorAmbientConditions, GearedDimensioningSpecifications dimensioningSpecifications, ISizerGlobalization globalization, bool enableBearingLifetime)
            : base(isPending, errorOccurred, globalization)
        {
            GetMotorDetailsResult = getMotorDetailsResult;
            MotorAmbientConditions = motorAmbientConditions;
            DimensioningSpecifications = dimensioningSpecifications;
            IsEnableBearingLifetime = enableBearingLifetime;
        }

        /// <summary>
        /// Builds the motor suitability list in a fixed display order. Order: the utilization rows,
        /// the overload rows, the torque, speed, voltage and environment rows, the coolant
        /// temperature, the rows that depend on the motor type, and finally the status-only rows.
        /// Builders that do not apply return null, and the final Where drops them.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
        {
            // With the thermal model on, the thermal and maximum utilization rows are left out
            // here. GetMotorGearboxCombinationSuitability shows them instead, so each of these
            // rows appears in only one of the two lists.
            var ts1 = GetMotorDetailsResult?.UseThermalModel == true ? null : CreateSuitabilityDetailModel4ThermalUtilization();
            var ts2 = GetMotorDetailsResult?.UseThermalModel == true ? null : CreateSuitabilityDetailModel4MaxUtilization();
            // With the thermal model on, the maximum torque row is always shown expanded, whatever
            // showDetails says.
            var ts3 = GetMotorDetailsResult?.UseThermalModel == true
                ? CreateSuitabilityDetailModel4MaxLoadTorque(true)
                : CreateSuitabilityDetailModel4MaxLoadTorque(showDetails);
            // When the overload utilization status is missing anywhere along the chain, the helper
            // gets Unknown rather than null.
            var overloadModels = Helper.GetOverloadModels(DimStatusMotor?.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Unknown, ConnectedMotorDimResults?.OverloadResults);
            var ts11 = CreateSuitabilityDetailModel4MaxLoadSpeed(showDetails);
            var ts12 = CreateSuitabilityDetailModel4MaxLoadSpeedWithoutVpm(showDetails);
            var ts13 = CreateSuitabilityDetailModel4TerminalVoltage(showDetails);
            var ts14 = CreateSuitabilityDetailModel4DcLinkVoltage(showDetails);
            var ts15 = CreateSuitabilityDetailModel4InstallationAltitude(showDetails);
            var ts16 = CreateSuitabilityDetailModel4AmbientTemperature(showDetails);

            // The collection starts with the two utilization rows even when they are null. Nulls
            // are filtered out only when the result is returned, so the relative order of the
            // remaining rows stays stable.
            ObservableCollection<SuitabilityDetailModel> suitabilityDetailModels
                = new ObservableCollection<SuitabilityDetailModel> { ts1, ts2 };
            suitabilityDetailModels.AddRange(overloadModels);
            suitabilityDetailModels.Add(ts3);
            suitabilityDetailModels.Add(ts11);
            suitabilityDetailModels.Add(ts12);
            suitabilityDetailModels.Add(ts13);
            suitabilityDetailModels.Add(ts14);
            suitabilityDetailModels.Add(ts15);
            suitabilityDetailModels.Add(ts16);
            // The coolant temperature row is appended by the base helper straight into the
            // collection, so it lands after the ambient temperature row.
            AddCoolantTemperature(showDetails, suitabilityDetailModels, MotorDimResults?.ProductData?.BasicData, MotorAmbientConditions);

            // The energy efficiency row is added only for motors whose Type carries the Linear
            // flag. The builder checks that flag again, together with availability.
            if (GetMotorDetailsResult?.GearedMotorData != null && Type.HasFlag(Type.Linear))
            {
                var ts26 = CreateSuitabilityDetailModel4EnergyEfficiency(showDetails);
                suitabilityDetailModels.Add(ts26);
            }

            // The motor frequency row applies to mains motors at a converter and to linear motors.
            // For any other type it is never created, which is different from being created and
            // left empty.
            if (GetMotorDetailsResult?.GearedMotorData != null && (Type.HasFlag(Type.MainsMotorAtConverter) || Type.HasFlag(Type.Linear)))
            {
                var ts25 = CreateSuitabilityDetailModel4MotorFrequency(showDetails);
                suitabilityDetailModels.Add(ts25);
            }

            // The optimized-for row is added only for mains motors at a converter. The builder
            // then reads both optimized-for values with .Value.
            if (GetMotorDetailsResult?.GearedMotorData != null && Type.HasFlag(Type.MainsMotorAtConverter))
            {
                var ts24 = CreateSuitabilityDetailModel4OptimizedFor(showDetails);
                suitabilityDetailModels.Add(ts24);
            }

            // Every row from here on is built unconditionally and shows only a status icon. While
            // data is unavailable each one still appears, with the Unknown icon.
            var ts30 = CreateSuitabilityDetailModel4Combination(showDetails);
            var ts55 = CreateSuitabilityDetailModel4DimSpecs(showDetails);
            var ts18 = CreateSuitabilityDetailModel4PortfolioSelection(showDetails);
            var ts19 = CreateSuitabilityDetailModel4MotorEncoderSafety(showDetails);
            var ts20 = CreateSuitabilityDetailModel4CurrentComputable(showDetails);
            var ts21 = CreateSuitabilityDetailModel4OperationConditions(showDetails);
            var ts22 = CreateSuitabilityDetailModel4SelectedFreqConv(showDetails);
            // This row has no showDetails parameter: it expands only when the sides of a load
            // distribution do not match.
            var ts15_2 = CreateSuitabilityDetailModel4LoadDistributionMotorOrderNumberWarning();

            suitabilityDetailModels.Add(ts30);
            suitabilityDetailModels.Add(ts55);
            suitabilityDetailModels.Add(ts18);
            suitabilityDetailModels.Add(ts19);
            suitabilityDetailModels.Add(ts20);
            suitabilityDetailModels.Add(ts21);
            suitabilityDetailModels.Add(ts22);
            suitabilityDetailModels.Add(ts15_2);

            // Remove not available details
            return suitabilityDetailModels.Where(model => model != null);
        }

        /// <summary>
        /// Holds the thermal and maximum utilization rows only when the thermal model is used.
        /// Otherwise it is empty, which mirrors the null rows in GetSuitabilityData.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetMotorGearboxCombinationSuitability(bool showDetails)
        {
            var ts23 = GetMotorDetailsResult?.UseThermalModel == true ? CreateSuitabilityDetailModel4ThermalUtilization() : null;
            var ts31 = GetMotorDetailsResult?.UseThermalModel == true ? CreateSuitabilityDetailModel4MaxUtilization() : null;

            return
                new List<SuitabilityDetailModel>
                {
                    ts23, ts31
                }.Where(x => x != null);
        }

        /// <summary>
        /// Gearbox and adapter rows in display order. Order: oil temperature, mechanical
        /// utilization, the output and input torque rows, the speed rows, the gearbox ambient
        /// conditions, bearing lifetime and the service factor. Several builders return null or an
        /// empty list when they do not apply, and those entries are removed at the end.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetGearBoxSuitabilityData(bool showDetails)
        {
            // The oil temperature row is always present, either with real values or as a "not
            // available" placeholder.
            var ts39 = CreateOilTemperature();
            var suitabilityDetailModels = new List<SuitabilityDetailModel>
            {
                ts39
            };
            // The mechanical utilization rows depend on the gearbox dimensioning results and
            // status passed in here. The helper may add one row or two.
            suitabilityDetailModels.AddRange(GetGearBoxSuitabilityDataMechanicalUtilization(GearboxDimResults, DimStatusGearbox));

            // Torque rows: gearbox output, gearbox output during emergency off (null unless a
            // braking point exists), and adapter input.
            var ts34 = CreateOutputTorqueGearbox(showDetails);
            var ts36 = CreateOutputTorqueGearboxEmergencyOff(showDetails);
            var ts42 = CreateInputTorqueAdapter(showDetails);

            // Speed rows: gearbox input, gearbox input during braking (null unless a braking speed
            // exists), and adapter input.
            var ts29 = CreateInputSpeedGearbox(showDetails);
            var ts35 = CreateInputGearboxEmergencyOff(showDetails);
            var ts41 = CreateInputSpeedAdapter(showDetails);

            suitabilityDetailModels.Add(ts34);
            suitabilityDetailModels.Add(ts36);
            suitabilityDetailModels.Add(ts42);

            suitabilityDetailModels.Add(ts29);
            suitabilityDetailModels.Add(ts35);
            suitabilityDetailModels.Add(ts41);

            // Both list builders return empty lists rather than null, so AddRange is always safe
            // here.
            var ambientConditionModels = CreateAmbientConditionModels(showDetails);
            var bearingLifetimeModels = CreateBearingLifetimeModels(showDetails);
            var ts50 = CreateServiceFactor(showDetails);

            suitabilityDetailModels.AddRange(ambientConditionModels);
            suitabilityDetailModels.AddRange(bearingLifetimeModels);
            suitabilityDetailModels.Add(ts50);

            // Remove not available details
            return suitabilityDetailModels.Where(x => x != null);
        }

        /// <summary>
        /// Compares the oil sump temperature with its limit. The row is always expanded, because
        /// the helper passes true for showDetails.
        /// </summary>
        private SuitabilityDetailModel CreateOilTemperature()
        {
            if (IsSuitabilityDataAvailable)
            {
                return GetSuitabilityDetailModelWithOptimal(
                    "ID_OilTemperature",
                    GearboxDimResults?.OilSumpTemperature,
                    GearboxDimResults?.OilSumpTemperatureLimit,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature,
                    DimStatusGearbox.Mechanical.Ok_Gear_ThermalUtilization);
            }

            // Placeholder while data is unavailable. It has empty value and limit, the
            // "ID_NotAvailable" unit id, the Unknown icon, and is always expanded.
            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            return new SuitabilityDetailModel("ID_OilTemperature", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true);
        }

        /// <summary>
        /// The value is the combined maximum output load torque of gearbox and adapter, and zero
        /// when it is missing. The limit is the gearbox rated output torque.
        /// </summary>
        private SuitabilityDetailModel CreateOutputTorqueGearbox(bool showDetails)
        {
            if (IsSuitabilityDataAvailable)
            {
                var dimStat = DimStatusGearbox.Mechanical.Ok_Gear_Torque_Max_Mechanic;
                return GetSuitabilityDetailModelWithLimit(
                    "ID_OutputTorqueGearbox",
                    new Siemens.Sizer.Significance.SZDouble(CombinedResults?.CombinedMaxOutputLoadTorque ?? 0),
                    GearBoxData?.RatedOutputTorque,
                    dimStat,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                    showDetails);
            }

            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            return new SuitabilityDetailModel("ID_OutputTorqueGearbox", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
        }

        /// <summary>
        /// Compares the combined maximum input load torque with the adapter's gearbox-dependent M1
        /// torque. When that torque is missing, the limit is passed as null.
        /// </summary>
        private SuitabilityDetailModel CreateInputTorqueAdapter(bool showDetails)
        {
            if (IsSuitabilityDataAvailable)
            {
                var dimStat = DimStatusAdapter.Ok_Adapter_Torque_Continuous;
                return GetSuitabilityDetailModelWithLimit(
                    "ID_InputTorqueAdapter",
                    new Siemens.Sizer.Significance.SZDouble(CombinedResults?.CombinedMaxInputLoadTorque ?? 0),
                    AdapterData?.MechanicalData?.TorqueM1GbDependent != null
                        ? new Siemens.Sizer.Significance.SZDouble(AdapterData.MechanicalData.TorqueM1GbDependent.Value)
                        : null,
                    dimStat,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                    showDetails);
            }

            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            return new SuitabilityDetailModel("ID_InputTorqueAdapter", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
        }

        /// <summary>
        /// Built only when the gearbox braking load point has a torque (Y). Otherwise it returns
        /// null and the row is dropped from the gearbox list.
        /// </summary>
        private SuitabilityDetailModel CreateOutputTorqueGearboxEmergencyOff(bool showDetails)
        {
            if (IsSuitabilityDataAvailable && ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y != null)
            {
                var combinedMaxOutputLoadTorque = CombinedResults?.CombinedMaxOutputLoadTorque ?? 0;
                var gearboxBrakingLoadTorque = ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y ?? 0;
                // Shows the larger of the two torques. For example, a combined maximum of 120
                // against a braking torque of 150 shows 150, and 200 against 150 shows 200.
                var fieldValue = combinedMaxOutputLoadTorque > gearboxBrakingLoadTorque
                    ? combinedMaxOutputLoadTorque
                    : ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y ?? 0;
                var dimStat = DimStatusGearbox.Mechanical.Ok_Gear_Torque_Max_Emergency_Off;

                return GetSuitabilityDetailModelWithLimit(
                    "ID_OutputTorqueEmergencyOff",
                    new Siemens.Sizer.Significance.SZDouble(fieldValue),
                    GearBoxData?.EmergencyOutputTorque != null
                        ? new Siemens.Sizer.Significance.SZDouble(GearBoxData.EmergencyOutputTorque.Value)
                        : null,
                    dimStat,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque,
                    showDetails);
            }

            return null;
        }

        /// <summary>
        /// The combined maximum input load speed is checked against the gearbox maximum input
        /// speed. Unlike the torque rows, there is no placeholder: the row is dropped while data is
        /// unavailable.
        /// </summary>
        private SuitabilityDetailModel CreateInputSpeedGearbox(bool showDetails)
        {
            if (!IsSuitabilityDataAvailable)
            {
                return null;
            }

            return GetSuitabilityDetailModelWithLimit(
                "Sizer_ID_InputSpeed_Gearbox",
                new Siemens.Sizer.Significance.SZDouble(CombinedResults?.CombinedMaxInputLoadSpeed ?? 0),
                GearBoxData?.MaxInputSpeed,
                DimStatusGearbox.Mechanical.Ok_Gear_Speed_Max,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed,
                showDetails);
        }

        /// <summary>
        /// Uses the motor speed at the braking load point as the value, with the gearbox maximum
        /// input speed as the limit. The status comes from the electrical braking checks, not from
        /// the gearbox status.
        /// </summary>
        private SuitabilityDetailModel CreateInputGearboxEmergencyOff(bool showDetails)
        {
            if (!IsSuitabilityDataAvailable || ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X == null)
            {
                return null;
            }

            return GetSuitabilityDetailModelWithLimit(
                "Sizer_ID_InputSpeed_Braking",
                new Siemens.Sizer.Significance.SZDouble(ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X),
                GearBoxData?.MaxInputSpeed,
                ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed,
                showDetails);
        }

        /// <summary>
        /// Both candidate speeds go to the helper together with their adapter statuses: the
        /// combined input load speed and the braking speed. It returns whether a value exists, the
        /// value to show and the status for the icon. When no value exists, null is passed on as
        /// the value.
        /// </summary>
        private SuitabilityDetailModel CreateInputSpeedAdapter(bool showDetails)
        {
            if (!IsSuitabilityDataAvailable)
            {
                return null;
            }

            var (setValue, value, dimStat)
                = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
                    CombinedResults?.CombinedMaxInputLoadSpeed,
                    DimStatusAdapter.Ok_Adapter_Speed_Max,
                    ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                    DimStatusAdapter.Ok_Adapter_Speed_Max_BrakingRamp);

            // The limit is the combined maximum input speed, not a field read from the adapter
            // product data.
            return GetSuitabilityDetailModelWithLimit(
                "Sizer_ID_InputSpeed_Adapter",
                setValue ? new Siemens.Sizer.Significance.SZDouble(value) : null,
                CombinedResults?.CombinedMaxInputSpeed,
                dimStat,
                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed,
                showDetails);
        }

        /// <summary>
        /// Gearbox counterparts of the motor altitude and ambient temperature rows. They use the
        /// same ambient inputs but take their limits from the gearbox data and their status from
        /// the gearbox environment checks. While data is unavailable the list is empty instead of
        /// holding placeholders.
        /// </summary>
        private List<SuitabilityDetailModel> CreateAmbientConditionModels(bool showDetails)
        {
            var suitabilityDetailModels = new List<SuitabilityDetailModel>();
            if (!IsSuitabilityDataAvailable)
            {
                return suitabilityDetailModels;
            }

            suitabilityDetailModels.Add(
                GetSuitabilityDetailModelWithLimit(
                    "ID_InstallationAltitude",
                    new Siemens.Sizer.Significance.SZDouble(MotorAmbientConditions.CommonConditions.InstallationAltitude),
                    GearBoxData?.MaxAltitude,
                    DimStatusGearbox.DimSpecsAndPortfolio.DimensioningStatusEnvironment.Ok_Altitude,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
                    showDetails));

            suitabilityDetailModels.Add(
                GetSuitabilityDetailModelWithLimit(
                    "ID_AmbientTemperature",
                    new Siemens.Sizer.Significance.SZDouble(MotorAmbientConditions.CommonConditions.AmbientTemperature),
                    GearBoxData?.MaxAmbientTemperature,
                    DimStatusGearbox.DimSpecsAndPortfolio.DimensioningStatusEnvironment.Ok_AmbientTemperature,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature,
                    showDetails));

            return suitabilityDetailModels;
        }

        /// <summary>
        /// Returns at most two rows, and only when IsEnableBearingLifetime is set. While data is
        /// unavailable, two "not available" placeholders stand in for the rows. Otherwise the
        /// number of rows depends on whether an output shaft lifetime exists.
        /// </summary>
        private List<SuitabilityDetailModel> CreateBearingLifetimeModels(bool showDetails)
        {
            var suitabilityDetailModels = new List<SuitabilityDetailModel>();
            if (!IsSuitabilityDataAvailable)
            {
                if (IsEnableBearingLifetime)
                {
                    var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
                    suitabilityDetailModels.Add(new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails));
                    suitabilityDetailModels.Add(new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails));

                    return suitabilityDetailModels;
                }

                return suitabilityDetailModels;
            }

            if (IsEnableBearingLifetime)
            {
                // With an output shaft lifetime, the torque-based and radial-force-based lifetimes
                // are shown side by side, each with its own tooltip, in hours.
                if (GearboxDimResults?.BearingLifetimeOutputShaft != null)
                {
                    suitabilityDetailModels.Add(
                        GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", GearboxDimResults.BearingLifetime, "ID_Period_h", showDetails, tooltip: "ID_Bearing_Lifetime_Tooltip"));
                    suitabilityDetailModels.Add(
                        GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force", GearboxDimResults.BearingLifetimeOutputShaft, "ID_Period_h", showDetails, tooltip: "ID_Bearing_Lifetime_OutputShaft_Tooltip"));
                }
                else
                {
                    // Without an output shaft lifetime, only the general lifetime is shown. If
                    // that is null too, GetSuitabilityDetailModel shows "n/a".
                    suitabilityDetailModels.Add(
                        GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", GearboxDimResults?.BearingLifetime, "ID_Period_h", showDetails));
                }
            }

            return suitabilityDetailModels;
        }

        /// <summary>
        /// Service factor row. It is built only when data is available and a status exists for this
        /// check.
        /// </summary>
        private SuitabilityDetailModel CreateServiceFactor(bool showDetails)
        {
            if (!IsSuitabilityDataAvailable)
            {
                return null;
            }

            // Skipped only when the status is exactly Unknown. If any link in the status chain is
            // null, the comparison is still unequal to Unknown. The row is then built with a null
            // status, which the helper turns into the Unknown icon.
            if (DimStatusMotor?.PortfolioSettings?.OkServiceFactorSimogearAtex1And21 != ValidationResult.Unknown)
            {
                // Uses the overload with a limit prefix, so the limit reads as "> " followed by
                // the converted constant 1.0. A missing service factor is shown as 0.
                return GetSuitabilityDetailModelWithLimit(
                    "ID_ServiceFactorSimogearAtex1And21",
                    new Siemens.Sizer.Significance.SZDouble(GetMotorDetailsResult?.GearedMotorData?.GearBoxData.ServiceFactor ?? 0),
                    "> ",
                    new Siemens.Sizer.Significance.SZDouble(1.0, 3),
                    DimStatusMotor?.PortfolioSettings?.OkServiceFactorSimogearAtex1And21,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Unitless,
                    showDetails);
            }

            return null;
        }

        /// <summary>
        /// Builds the mechanical utilization rows against the fixed 100 percent limit. There are
        /// two rows, torque and radial force, when the output shaft utilization exists, and one
        /// combined row otherwise.
        /// </summary>
        private IEnumerable<SuitabilityDetailModel> GetGearBoxSuitabilityDataMechanicalUtilization(
            GearBoxDimensioningResults gearBoxDimensioningResults,
            GearBoxDimensioningStatus dimensioningStatus)
        {
            List<SuitabilityDetailModel> suitabilityDetailModels = new List<SuitabilityDetailModel>();

            if (!IsSuitabilityDataAvailable)
            {
                var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
                suitabilityDetailModels.Add(new SuitabilityDetailModel("ID_MechanicalUtilization_Torque", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true));
                // While data is unavailable, the radial force placeholder is added only if the
                // output shaft utilization exists on the class's own GearboxDimResults. The
                // parameter is not consulted here, so the placeholders match the number of real
                // rows only when both refer to the same results.
                if (GearboxDimResults?.MechanicalUtilizationOutputShaft != null)
                {
                    suitabilityDetailModels.Add(new SuitabilityDetailModel("ID_MechanicalUtilization_RadialForce", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true));
                }
                return suitabilityDetailModels;
            }

            // When the output shaft value exists, the row names "ID_MechanicalUtilization_Torque"
            // and "ID_MechanicalUtilization_RadialForce" are used instead of
            // "ID_MechanicalUtilization", and each row gets its own tooltip.
            if (gearBoxDimensioningResults?.MechanicalUtilizationOutputShaft != null)
            {
                suitabilityDetailModels.Add(
                    GetSuitabilityDetailModelWithOptimal(
                        "ID_MechanicalUtilization_Torque",
                        gearBoxDimensioningResults?.MechanicalUtilization,
                        UtiliationLimit,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Percentage,
                        dimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilization,
                        "ID_Mechanical_Utilization_Tooltip"));

                suitabilityDetailModels.Add(
                    GetSuitabilityDetailModelWithOptimal(
                        "ID_MechanicalUtilization_RadialForce",
                        gearBoxDimensioningResults.MechanicalUtilizationOutputShaft,
                        UtiliationLimit,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Percentage,
                        dimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft,
                        "ID_Mechanical_Utilization_OutputShaft_Tooltip"));
            }
            else
            {
                suitabilityDetailModels.Add(
                    GetSuitabilityDetailModelWithOptimal(
                        "ID_MechanicalUtilization",
                        gearBoxDimensioningResults?.MechanicalUtilization,
                        UtiliationLimit,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Percentage,
                        dimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilization));
            }

            return suitabilityDetailModels;
        }

        /// <summary>
        /// An iterator, so nothing is evaluated until the caller enumerates. The condition is the
        /// same as IsSuitabilityDataAvailable. Either branch yields exactly three rows with
        /// matching names: real values, or "not available" placeholders.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetGearBoxProductDetailsData(bool showDetails)
        {
            if (!_isPending && !_errorOccurred && GetMotorDetailsResult?.ProductAvailableInDatabase == true)
            {
                yield return CreateSuitabilityDetailModel4LeverArm(showDetails);
                yield return CreateSuitabilityDetailModel4ShaftLength(showDetails);
                yield return CreateSuitabilityDetailModel4ShaftDiameter(showDetails);
            }
            else
            {
                var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_LeverArm", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true);
                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true);
                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", string.Empty, string.Empty, "ID_NotAvailable", iconPath, _isPending, true);
            }
        }

        /// <summary>
        /// Builds the brake rows from strings that start out empty, with the "ID_NotAvailable" unit
        /// and the Unknown icon. They are replaced only for a finished, error-free result that has
        /// both order numbers, brake catalog data and geared motor data.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyStopCheck)
        {
            string gravitationalTorque = string.Empty;
            string gravitationalTorqueLimit = string.Empty;
            string gravitationalTorqueOptimalUnit = "ID_NotAvailable";
            string gravitationalTorqueTooltip = string.Empty;
            ImageSource gravitationalTorqueIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            string safetyFactorMotor = string.Empty;
            string safetyFactorMotorLimit = string.Empty;
            string safetyFactorMotorPrefix = string.Empty;
            string safetyFactorMotorTooltip = string.Empty;
            string safetyFactorLoad = string.Empty;
            string safetyFactorLoadLimit = string.Empty;
            string safetyFactorLoadTooltip = string.Empty;

            if (!_isPending && !_errorOccurred)
            {
                MotorCompleteDimensioningData motorCompleteDimensioningData = GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData;
                MechanicalBrakeCatalogData mechanicalBrakeCatalogData = motorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData;
                MechanicalBrakeCheckResult mechanicalBrakeCheckResult = motorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult;
                MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus = motorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckStatus;
                MechanicalBrakeCheckLimits mechanicalBrakeCheckLimits = motorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckLimits;

                var adapterGearedMotorData = GetMotorDetailsResult?.GearedMotorData;

                // Brake catalog data acts as the test for "this motor has a brake". Without it,
                // the defaults above are returned, so the rows still appear, only empty.
                if (GetMotorDetailsResult?.MotorOrderNumber != null && GetMotorDetailsResult?.GearBoxOrderNumber != null && mechanicalBrakeCatalogData != null && adapterGearedMotorData != null)
                {
                    // The servo test decides which safety factor text id is used, and whether the
                    // motor and load safety factor tooltips are set.
                    var isServoType = Type.IsTreatedAsServo();
                    (gravitationalTorque, gravitationalTorqueLimit, gravitationalTorqueOptimalUnit)
                        = UnitGlobalization.ConvertValuesToOptimalUnit(
                            mechanicalBrakeCheckResult.GravitationalTorque,
                            mechanicalBrakeCheckLimits.GravitationalTorqueLimit,
                            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque);
                    gravitationalTorqueTooltip = _globalization.GetTranslatedText("ID_Brake_GravitationalTorque_Tooltip");
                    gravitationalTorqueIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(mechanicalBrakeCheckStatus.Ok_GravitationalTorque);

                    // An infinite safety factor cannot be converted to a number, so the translated
                    // "not available" text is shown in its place. The load safety factor below is
                    // handled the same way.
                    if (double.IsInfinity(mechanicalBrakeCheckResult.SafetyFactorMotor.Value))
                    {
                        safetyFactorMotor = _globalization.GetTranslatedText("ID_NotAvailable");
                    }
                    else
                    {
                        // Only the value string of the converted tuple is used. The limit for this
                        // row stays empty.
                        safetyFactorMotor = UnitGlobalization.ConvertValueToOptimalUnit(mechanicalBrakeCheckResult.SafetyFactorMotor, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Unitless).Item1;
                    }

                    // Servo types show the synchronous safety factor text without a tooltip. All
                    // other types show the asynchronous text with the motor safety factor tooltip.
                    if (isServoType)
                    {
                        safetyFactorMotorPrefix = "Sizer_ID_Brake_SafetyFactorSync";
                    }
                    else
                    {
                        safetyFactorMotorTooltip = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Motor_Tooltip");
                        safetyFactorMotorPrefix = "Sizer_ID_Brake_SafetyFactorAsync";
                    }

                    if (double.IsInfinity(mechanicalBrakeCheckResult.SafetyFactorLoad.Value))
                    {
                        safetyFactorLoad = _globalization.GetTranslatedText("ID_NotAvailable");
                    }
                    else
                    {
                        safetyFactorLoad = UnitGlobalization.ConvertValueToOptimalUnit(mechanicalBrakeCheckResult.SafetyFactorLoad, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Unitless).Item1;
                    }

                    if (!isServoType)
                    {
                        safetyFactorLoadTooltip = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Load_Tooltip");
                    }
                }
            }

            // When show is set, only the motor safety factor row is returned. Otherwise three rows
            // are returned: gravitational torque, motor safety factor, and brake torque over
            // maximum static load torque.
            if (show)
            {
                return new ObservableCollection<SuitabilityDetailModel>
                {
                    new SuitabilityDetailModel(
                        safetyFactorMotorPrefix,
                        safetyFactorMotor,
                        string.Empty,
                        safetyFactorMotorLimit,
                        null,
                        safetyFactorMotorTooltip,
                        _isPending,
                        true)
                };
            }
            else
            {
                return new ObservableCollection<SuitabilityDetailModel>
                {
                    new SuitabilityDetailModel(
                        "ID_Brake_GravitationalTorque",
                        string.Empty,
                        string.Empty,
                        gravitationalTorque,
                        gravitationalTorqueLimit,
                        gravitationalTorqueOptimalUnit,
                        gravitationalTorqueIcon,
                        _isPending,
                        true,
                        gravitationalTorqueTooltip),

                    new SuitabilityDetailModel(
                        safetyFactorMotorPrefix,
                        safetyFactorMotor,
                        string.Empty,
                        safetyFactorMotorLimit,
                        null,
                        safetyFactorMotorTooltip,
                        _isPending,
                        true),

                    new SuitabilityDetailModel(
                        "ID_BrakeTorque_DividedBy_MaxStaticLoadTorque",
                        safetyFactorLoad,
                        string.Empty,
                        safetyFactorLoadLimit,
                        null,
                        safetyFactorLoadTooltip,
                        _isPending,
                        true)
                };
            }
        }

        /// <summary>
        /// Hands the brake dimensioning data on only when the result reports operational data.
        /// Otherwise null goes through together with a false availability flag, and the base builds
        /// its rows from that.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, bool withEmergencyCheck, string criticalMoveText)
        {
            bool isMotorDataAvailable = GetMotorDetailsResult?.IsOperationalDataAvailable ?? false;
            MechanicalBrakeDimensioningData dimensioningData = null;

            if (isMotorDataAvailable)
            {
                dimensioningData = GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;
            }

            return GetMechanicalBrakingDetailsData(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText);
        }

        /// <summary>
        /// The final false argument is the only difference from calling the internal builder
        /// directly. It is fixed for this factory.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable, bool withEmergencyCheck, string criticalMoveText)
        {
            return GetMechanicalBrakingDetailsDataInternal(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText, false);
        }

        /// <summary>
        /// Collects the brake catalog data, the braking details and the servo flag only when
        /// operational data is available. Type is read inside that branch, so a result without
        /// motor data never reaches it.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails)
        {
            bool isMotorDataAvailable = GetMotorDetailsResult?.IsOperationalDataAvailable ?? false;
            MechanicalBrakeCatalogData mechanicalBrakeCatalogData = null;
            BrakingDetails brakingDetails = null;
            bool isServo = false;

            if (isMotorDataAvailable)
            {
                var dimensioningData = GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData;
                mechanicalBrakeCatalogData = dimensioningData?.MechanicalBrakeCatalogData;
                brakingDetails = dimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
                isServo = Type.IsTreatedAsServo();
            }

            return GetMechanicalBrakeProductDetailsData(showDetails, mechanicalBrakeCatalogData, brakingDetails, isMotorDataAvailable, isServo);
        }

        /// <summary>
        /// Always returns one row. It holds the required output frequency only for a finished,
        /// error-free result that has a motor order number and the value; in every other case the
        /// row has an empty NumericOutputValue.
        /// </summary>
        public override DetailModel GetOperatingFrequency()
        {
            var operatingFrequency = new NumericOutputValue();

            if (!_isPending && !_errorOccurred)
            {
                if (GetMotorDetailsResult?.MotorOrderNumber != null &&
                    GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.RequiredOutputFrequency != null
                   )
                {
                    operatingFrequency = new NumericOutputValue(
                        GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.RequiredOutputFrequency,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency);
                }
            }

            return new DetailModel(
                "ID_MaximumOperatingFrequency",
                operatingFrequency,
                _isPending);
        }

        /// <summary>
        /// Same gating as GetOperatingFrequency, for the field weakening factor shown as a unitless
        /// number.
        /// </summary>
        public override DetailModel GetFieldWeakeningFactor()
        {
            var fieldWeakeningFactor = new NumericOutputValue();

            if (!_isPending && !_errorOccurred)
            {
                if (GetMotorDetailsResult?.MotorOrderNumber != null &&
                    GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.FieldWeakeningFactor != null
                   )
                {
                    fieldWeakeningFactor = new NumericOutputValue(
                        GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.FieldWeakeningFactor,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Unitless);
                }
            }

            return new DetailModel(
                "ID_FieldWeakeningFactor",
                fieldWeakeningFactor,
                _isPending);
        }

        /// <summary>
        /// Same gating as GetOperatingFrequency, for the minimum constant output frequency.
        /// </summary>
        public DetailModel GetMinConstantFrequency()
        {
            var minConstantFrequency = new NumericOutputValue();

            if (!_isPending && !_errorOccurred)
            {
                if (GetMotorDetailsResult?.MotorOrderNumber != null &&
                    GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency != null
                   )
                {
                    minConstantFrequency = new NumericOutputValue(
                        GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MinimumConstantOutputFrequency,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency);
                }
            }

            return new DetailModel(
                "ID_MinConstantFrequency",
                minConstantFrequency,
                _isPending);
        }

        /// <summary>
        /// The operating points on the motor shaft are this factory's motor operating points.
        /// </summary>
        public override IEnumerable<DetailModel> GetMotorOperationsPoints() => GetOperationsPointsMotorShaft();

        /// <summary>
        /// An adapter geared motor result holds no integrated components and no regenerative powers, so these lists
        /// stay empty, as the helpers give them for missing data.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData() => Helper.GetIntegratedMotorDataModels(null);

        public override IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData() => Helper.GetIntegratedConverterDataModels(null);

        public IEnumerable<SuitabilityDetailModel> GetRegenerativePowersData() => GetRegenerativePowersData(null);

        /// <summary>
        /// Returns two rows, each pairing a torque with a speed. "ID_EffectiveTorque" uses the
        /// thermal load point (Y for torque, X for speed). "ID_MaximumTorque" uses the maximum load
        /// torque and the speed at maximum torque. Both rows keep empty values unless the run is
        /// finished, error-free and has a motor order number and dimensioning results.
        /// </summary>
        public IEnumerable<DetailModel> GetOperationsPointsMotorShaft()
        {
            NumericOutputValue thermalLinePoint = new NumericOutputValue();
            NumericOutputValue thermalLineSpeed = new NumericOutputValue();
            NumericOutputValue maxLoadTorque = new NumericOutputValue();
            NumericOutputValue maxLoadSpeed = new NumericOutputValue();

            if (!_isPending && !_errorOccurred)
            {
                if (GetMotorDetailsResult?.MotorOrderNumber != null && GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults != null)
                {
                    thermalLinePoint = new NumericOutputValue(
                        GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.Y,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque);
                    thermalLineSpeed = new NumericOutputValue(
                        GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.X,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed);
                    maxLoadTorque = new NumericOutputValue(
                        GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadTorque,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque);
                    maxLoadSpeed = new NumericOutputValue(
                        GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.SpeedAtMaxTorque,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed);
                }
            }

            return new ObservableCollection<DetailModel>
            {
                new DetailModel("ID_EffectiveTorque", thermalLinePoint, thermalLineSpeed, _isPending, true),
                new DetailModel("ID_MaximumTorque", maxLoadTorque, maxLoadSpeed, _isPending, true)
            };
        }

        /// <summary>
        /// Passes the motor dimensioning data and the configuration changes to the base builder.
        /// Either may be null when the result is incomplete.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetInertiaData()
        {
            return GetInertiaData(
                GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData,
                GetMotorDetailsResult?.ConfigurationChanges);
        }

        /// <summary>
        /// Fills the three display strings through the ref parameters, comparing the maximum load
        /// speed with the braking speed against the maximum speed without VPM (0 when missing). The
        /// status from the helper is discarded. The out flag is IsVpmAllowed, with null read as
        /// false. The method returns null, and the caller stores that as the row's icon.
        /// </summary>
        private ImageSource SetMaxLoadSpeedWithoutVpm(MotorDimensioningStatus dimensioningStatus, ElectricalBrakingChecksResult electricalBrakingChecksResult, out bool showMaxLoadSpeedWithoutVpm, ref string maxLoadSpeedWithoutVpm, ref string maxLoadSpeedWithoutVpmLimit, ref string maxLoadSpeedWithoutVpmUnit)
        {
            var allowWithoutVpm = GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.IsVpmAllowed;

            (maxLoadSpeedWithoutVpm, maxLoadSpeedWithoutVpmLimit, maxLoadSpeedWithoutVpmUnit, _)
                = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                    GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningResults.MaxLoadSpeed,
                    dimensioningStatus.LoadMotor.Ok_Mot_WorkSpeed_Max,
                    electricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                    electricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                    GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.AdjustedData?.MaxSpeedWithoutVpm?.Value ?? 0,
                    Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed);

            showMaxLoadSpeedWithoutVpm = allowWithoutVpm ?? false;

            return null;
        }

        /// <summary>
        /// Plain value row with no limit and no icon. A present value is formatted with precision
        /// argument 3 and the invariant culture, so the decimal separator is a point whatever the
        /// UI language. A null value shows "n/a" with the "ID_NotAvailable" unit.
        /// </summary>
        private SuitabilityDetailModel GetSuitabilityDetailModel(
            string suitabilityName,
            double? inputValue,
            string unit,
            bool showDetails,
            string tooltip = null,
            bool isChanged = false)
        {
            if (inputValue != null)
            {
                return new SuitabilityDetailModel(
                    suitabilityName,
                    Shared.Common.DomainModel.Commons.Formatting.GuiRelevant.Value2String(inputValue.Value, 3, CultureInfo.InvariantCulture),
                    null,
                    unit,
                    null,
                    tooltip,
                    _isPending,
                    showDetails,
                    isChanged);
            }
            else
            {
                return new SuitabilityDetailModel(
                    suitabilityName,
                    "n/a",
                    null,
                    "ID_NotAvailable",
                    null,
                    tooltip,
                    _isPending,
                    showDetails,
                    isChanged);
            }
        }

        /// <summary>
        /// Value and limit are converted together so they share one unit, with 0 standing in for a
        /// missing value or limit. For example, a null value with a limit of 1.0 converts 0 and 1.0
        /// in the same unit group.
        /// </summary>
        private SuitabilityDetailModel GetSuitabilityDetailModelWithLimit(
            string suitabilityName,
            Siemens.Sizer.Significance.SZDouble? value,
            string limitPrefix,
            Siemens.Sizer.Significance.SZDouble? limitValue,
            ValidationResult? validationResult,
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId unit,
            bool showDetails)
        {
            string optimalValue;
            string optimalLimit;
            string optimalUnit;
            (optimalValue, optimalLimit, optimalUnit)
                = UnitGlobalization.ConvertValuesToOptimalUnit(
                    value ?? new Siemens.Sizer.Significance.SZDouble(0),
                    limitValue ?? new Siemens.Sizer.Significance.SZDouble(0),
                    unit);

            // Without a limit there is nothing to compare against, so the row keeps only the unit:
            // value and limit stay empty and there is no icon. Only the unit from the conversion
            // is kept.
            if (limitValue == null)
            {
                return new SuitabilityDetailModel(
                    suitabilityName,
                    string.Empty,
                    string.Empty,
                    optimalUnit,
                    null,
                    _isPending,
                    showDetails);
            }

            var icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult ?? ValidationResult.Unknown);
            // An Error status always expands the row, even when the caller asked for a collapsed
            // view.
            showDetails = validationResult == ValidationResult.Error || showDetails;

            return new SuitabilityDetailModel(
                suitabilityName,
                optimalValue,
                limitPrefix + optimalLimit,
                optimalUnit,
                icon,
                _isPending,
                showDetails);
        }

        /// <summary>
        /// Value-and-limit row that is always expanded and always shows the icon for the given
        /// status. When either number is missing, value and limit stay empty and the unit becomes
        /// "ID_NotAvailable", but the status icon still appears.
        /// </summary>
        private SuitabilityDetailModel GetSuitabilityDetailModelWithOptimal(
            string suitabilityName,
            double? valueOne,
            double? valueTwo,
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroupId,
            ValidationResult validationResult,
            string tooltip = null)
        {
            var optimalValue = string.Empty;
            var optimalLimit = string.Empty;
            var optimalUnit = "ID_NotAvailable";

            if (valueOne != null && valueTwo != null)
            {
                (optimalValue, optimalLimit, optimalUnit) =
                    UnitGlobalization.ConvertValuesToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(valueOne.Value),
                        new Siemens.Sizer.Significance.SZDouble(valueTwo.Value),
                        unitGroupId);
            }

            var icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult);

            return new SuitabilityDetailModel(
                    suitabilityName,
                    optimalValue,
                    optimalLimit,
                    optimalUnit,
                    icon,
                    tooltip,
                    _isPending,
                    true);
        }

        /// <summary>
        /// Thermal utilization against a fixed 100 percent. Once data is available, the icon
        /// follows the motor thermal status even when the utilization itself is null, in which case
        /// the value stays empty.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4ThermalUtilization()
        {
            var optimalValue = string.Empty;
            var optimalLimit = string.Empty;
            var optimalUnit = "ID_NotAvailable";
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                if (ConnectedMotorDimResults?.ThermalUtilization != null)
                {
                    var maxPercentage = new Siemens.Sizer.Significance.SZDouble(100);
                    (optimalValue, optimalLimit, optimalUnit)
                        = UnitGlobalization.ConvertValuesToOptimalUnit(
                            new Siemens.Sizer.Significance.SZDouble(ConnectedMotorDimResults.ThermalUtilization.Value),
                            maxPercentage,
                            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Percentage);
                }

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.LoadMotor.Ok_Mot_thermal_Utilization);
            }

            return new SuitabilityDetailModel(
                "ID_ThermalUtilization",
                optimalValue,
                optimalLimit,
                optimalUnit,
                icon,
                _isPending,
                true);
        }

        /// <summary>
        /// Passes the helper two utilizations with their statuses, the torque utilization and the
        /// electrical braking utilization, and 100 as the limit. It gets back the strings and a
        /// status, and the status sets the icon. The row is always expanded.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MaxUtilization()
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit, var dimStat)
                    = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                        ConnectedMotorDimResults?.UtilizationOfMaxPossibleTorque,
                        DimStatusMotor.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
                        ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                        ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed,
                        100,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Percentage);

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimStat);
            }

            return new SuitabilityDetailModel(
                "ID_MaxTorqueUtilization",
                value,
                limit,
                unit,
                icon,
                _isPending,
                true);
        }

        /// <summary>
        /// Like the utilization row, but with torques. The candidates are the maximum load torque
        /// and the braking point torque. The limit is the adjusted maximum torque, and an Error
        /// status expands the row.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MaxLoadTorque(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit, var dimStat)
                    = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                        ConnectedMotorDimResults?.MaxLoadTorque,
                        DimStatusMotor.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
                        ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                        ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                        MotorDimResults?.AdjustedData?.MaxTorque?.Value,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Torque);

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimStat);
                warning = dimStat == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_MaxMechanicalTorque",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Speed counterpart of the maximum torque row, with the adjusted maximum speed with VPM as
        /// the limit. A tooltip may also be added from two sources, and the row can be marked as
        /// changed by configuration.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MaxLoadSpeed(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            string tooltip = null;
            bool isChanged = false;

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit, var dimStat)
                    = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                        ConnectedMotorDimResults?.MaxLoadSpeed,
                        DimStatusMotor.LoadMotor.Ok_Mot_WorkSpeed_Max,
                        ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                        ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                        GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithVpm.Value,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Speed);

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimStat);
                warning = dimStat == ValidationResult.Error;

                // For linear motors whose operational data says VPM is not allowed, an info
                // tooltip is added when the catalog maximum speed differs from the adjusted
                // maximum speed without VPM.
                if (MotorTechnology.LinearMotor == MotorTechnology
                    && MotorDimResults.ProductData.IsOperationalDataAvailable
                    && MotorDimResults.ProductData.OperationalData.Allow_vpm.HasValue)
                {
                    if (!MotorDimResults.ProductData.OperationalData.Allow_vpm.Value)
                    {
                        var neitherSet = Siemens.Sizer.Significance.Compare.Double.IsEqual(MotorDimResults.ProductData.OperationalData.MaxSpeed, MotorDimResults.AdjustedData?.MaxSpeedWithoutVpm);
                        if (neitherSet == false)
                        {
                            tooltip = _globalization.GetTranslatedText("ID_MaxLoadSpeed_Info");
                        }
                    }
                }

                (isChanged, var configChangedToolTip)
                    = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                        GetMotorDetailsResult?.ConfigurationChanges?.MaxSpeedChangeByConfigInfo,
                        Siemens.Sizer.UnitHandling.Ids.UnitId.RPM,
                        _globalization,
                        UnitGlobalization);

                // The linear-motor info tooltip takes precedence. The tooltip for a configuration
                // change is used only when no tooltip was set before. The isChanged flag is kept
                // either way.
                tooltip ??= configChangedToolTip;
            }

            return new SuitabilityDetailModel(
                "ID_MaxMotorSpeed",
                value,
                limit,
                unit,
                icon,
                tooltip,
                _isPending,
                showDetails || warning,
                isChanged);
        }

        /// <summary>
        /// The row is always returned, but it holds values only for linear motors with available
        /// data. It expands only when showDetails and the VPM flag are both true, which differs
        /// from the showDetails || warning rule used by the other rows.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MaxLoadSpeedWithoutVpm(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            // The motor technology is read only after the availability check, because it reads the
            // motor data directly.
            bool isLinear = IsSuitabilityDataAvailable && MotorTechnology.LinearMotor == MotorTechnology;

            if (IsSuitabilityDataAvailable && isLinear)
            {
                // All three strings and the out flag come from SetMaxLoadSpeedWithoutVpm, and the
                // returned icon replaces the Unknown default.
                icon = SetMaxLoadSpeedWithoutVpm(
                    GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.DimensioningStatus,
                    GetMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
                    out warning,
                    ref value,
                    ref limit,
                    ref unit);
            }

            return new SuitabilityDetailModel(
                "ID_MaxSpeedWithoutVPM",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails && warning);
        }

        /// <summary>
        /// The limit shows the catalog terminal voltage range as "min-max". For example, a
        /// converted minimum of 380 and maximum of 480 give the limit text 380-480, in the unit
        /// chosen for that pair.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4TerminalVoltage(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                // The icon and the warning follow one sum state built from the minimum and maximum
                // voltage checks, so a problem with either bound shows on this single row.
                var dimStat = SumStateCalculator.GetSumState(new List<ValidationResult>
                {
                    DimStatusMotor.Mains.Ok_Voltage_Min,
                    DimStatusMotor.Mains.Ok_Voltage_Max
                });

                var (maxTerminalVoltageValueString, maxTerminalVoltageString, maxTerminalVoltageUnit)
                    = UnitGlobalization.ConvertValuesToOptimalUnit(
                        MotorCatalogData.MinTerminalVoltage,
                        MotorCatalogData.MaxTerminalVoltage,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage);

                unit = maxTerminalVoltageUnit;
                limit = maxTerminalVoltageValueString + "-" + maxTerminalVoltageString;
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimStat);

                // The actual terminal voltage is converted on its own with a second argument of 3.
                // Only its string is kept, and the unit shown is the one chosen for the catalog
                // range.
                value = UnitGlobalization.ConvertValueToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(MotorVoltageData.MotorTerminalVoltage, 3),
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage).Item1;

                warning = dimStat == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_MotorTerminalVoltage",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Shown under the "ID_InsulationStrength" name, and compares the DC link voltage with the
        /// catalog maximum. The first conversion sets the shared unit and the limit.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4DcLinkVoltage(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit)
                    = UnitGlobalization.ConvertValuesToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(MotorVoltageData.DcLinkVoltage),
                        MotorCatalogData.MaxDcLinkVoltage,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage);
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.Mains.Ok_Voltage_DC_Link);

                // The value string from the pair conversion is overwritten with a separate
                // conversion of the same voltage using a second argument of 3. The limit and unit
                // from the first conversion remain.
                value = UnitGlobalization.ConvertValueToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(MotorVoltageData.DcLinkVoltage, 3),
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage).Item1;
                warning = DimStatusMotor.Mains.Ok_Voltage_DC_Link == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_InsulationStrength",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Motor-side altitude check: the ambient installation altitude against the motor catalog
        /// maximum, with icon and warning from the motor environment status.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4InstallationAltitude(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit)
                    = UnitGlobalization.ConvertValuesToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(MotorAmbientConditions.CommonConditions.InstallationAltitude),
                        MotorCatalogData.MaxInstallationAltitude,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length);

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.Environment.Ok_Altitude);
                warning = DimStatusMotor.Environment.Ok_Altitude == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_InstallationAltitude",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Motor-side temperature check: the ambient temperature against the motor catalog maximum.
        /// The gearbox list has its own temperature row with gearbox limits.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4AmbientTemperature(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                (value, limit, unit)
                    = UnitGlobalization.ConvertValuesToOptimalUnit(
                        new Siemens.Sizer.Significance.SZDouble(MotorAmbientConditions.CommonConditions.AmbientTemperature),
                        MotorCatalogData.MaxAmbientTemperature,
                        Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Temperature);

                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.Environment.Ok_AmbientTemperature);
                warning = DimStatusMotor.Environment.Ok_AmbientTemperature == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_AmbientTemperature",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// The limit is the translated short text of the required efficiency class, or empty when
        /// there is none. The value lists the catalog classes for the EU, US and China class
        /// systems, formatted by the required class.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4EnergyEfficiency(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            bool warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable && Type.HasFlag(Type.Linear))
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(
                    DimStatusMotor.DimensioningSpecs.Ok_EfficiencyClass);

                limit = _globalization
                            .GetTranslatedText(DimensioningSpecifications.MotorDimSpecs.EfficiencyClass?.GetShortTextId(),
                                true) ?? string.Empty;
                value = DimensioningSpecifications.MotorDimSpecs.EfficiencyClass?
                            .GetShortTextForRelevantClassSystems(
                                GetMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassEu,
                                GetMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassUs,
                                GetMotorDetailsResult.GearedMotorCatalogData.EfficiencyClassChina,
                                _globalization);

                // Both Warning and Error expand the row here. Only Ok and Unknown leave it
                // collapsed, which is wider than the Error-only rule used by most other rows.
                warning = DimStatusMotor.DimensioningSpecs.Ok_EfficiencyClass != ValidationResult.Ok
                          && DimStatusMotor.DimensioningSpecs.Ok_EfficiencyClass != ValidationResult.Unknown;
            }

            return new SuitabilityDetailModel(
                "ID_EnergyEfficiencyClass",
                value,
                limit,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// The value is the motor frequency selected in the dimensioning specifications, and the
        /// limit is the catalog motor frequency, converted together. When nothing is selected, the
        /// value stays empty and the icon stays Unknown, but the limit special cases below still
        /// run.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MotorFrequency(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = "ID_NotAvailable";
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                if (Type.HasFlag(Type.MainsMotorAtConverter) || Type.HasFlag(Type.Linear))
                {
                    long? frequencyLong = DimensioningSpecifications.MotorDimSpecs.PoleSpeedFrequency?
                        .GetMotorFrequencySelection();

                    if (frequencyLong != null)
                    {
                        (value, limit, unit)
                            = UnitGlobalization.ConvertValuesToOptimalUnit(
                                new Siemens.Sizer.Significance.SZDouble(frequencyLong.Value),
                                MotorCatalogData.MotorFrequency,
                                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Frequency);

                        icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.DimensioningSpecs.Ok_Frequency);

                        // Two special selection codes, 60_50 and 10_87, are not real frequencies.
                        // They are replaced by the translated texts "ID_60P50" and "ID_104P87"
                        // instead of the converted number.
                        if (frequencyLong.Value == 60_50L)
                        {
                            value = _globalization.GetTranslatedText("ID_60P50");
                        }
                        else if (frequencyLong.Value == 10_87L)
                        {
                            value = _globalization.GetTranslatedText("ID_104P87");
                        }
                    }

                    // The catalog frequency is truncated to a whole number before it is compared
                    // with the same two codes. It must be non-null here, because .Value is read
                    // without a check.
                    if ((long)MotorCatalogData.MotorFrequency.Value == 60_50L)
                    {
                        limit = _globalization.GetTranslatedText("ID_60P50");
                    }
                    else if ((long)MotorCatalogData.MotorFrequency.Value == 10_87L)
                    {
                        limit = _globalization.GetTranslatedText("ID_104P87");
                    }

                    warning = DimStatusMotor.DimensioningSpecs.Ok_Frequency == ValidationResult.Error;
                }
            }

            return new SuitabilityDetailModel(
                "ID_Motor_Frequency",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }


        /// <summary>
        /// Shows the requested optimized-for choice against the catalog's, both as translated text
        /// ids. Both nullable values are read with .Value once the type check passes.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4OptimizedFor(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable && Type.HasFlag(Type.MainsMotorAtConverter))
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.DimensioningSpecs.Ok_OptimizedFor);
                value = _globalization.GetTranslatedText(DimensioningSpecifications.MotorDimSpecs.OptimizedFor.Value.GetTextId());
                limit = _globalization.GetTranslatedText(MotorCatalogData.OptimizedFor.Value.GetTextId());
                warning = DimStatusMotor.DimensioningSpecs.Ok_OptimizedFor == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
               "ID_OptimizedFor",
               value,
               limit,
               null,
               icon,
               _isPending,
               showDetails || warning);
        }

        /// <summary>
        /// Status-only row for the motor and converter combination. Value, limit and unit are
        /// always empty, so only the drive system icon carries information.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4Combination(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = string.Empty;
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.Constraints.Ok_DriveSystem);
                warning = DimStatusMotor.Constraints.Ok_DriveSystem == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_MotorConverterCombination",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Status-only row using the geared motor's own dimensioning-specifications result rather
        /// than a field of the motor status.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4DimSpecs(bool showDetails)
        {
            var value = string.Empty;
            var limit = string.Empty;
            var unit = string.Empty;
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(MotorData.Ok_DimensioningSpecifications);
                warning = MotorData.Ok_DimensioningSpecifications == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_Dimensioning_Specifications",
                value,
                limit,
                unit,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Status-only row driven by the portfolio sum state that excludes safety.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4PortfolioSelection(bool showDetails)
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.PortfolioSettings.SumStateWithoutSafety);
                warning = DimStatusMotor.PortfolioSettings.SumStateWithoutSafety == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_Axis_PortfolioSelection",
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Builds a row with the same name and the same portfolio sum state as
        /// CreateSuitabilityDetailModel4PortfolioSelection.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4MotorEncoderSafety(bool showDetails)
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.PortfolioSettings.SumStateWithoutSafety);
                warning = DimStatusMotor.PortfolioSettings.SumStateWithoutSafety == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_Axis_PortfolioSelection",
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Status-only row for whether the motor currents could be calculated. A missing value
        /// anywhere along the chain gives the Unknown icon and no warning.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4CurrentComputable(bool showDetails)
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown);
                warning = GetMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_ValidationOfCurrentCalculability",
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Signals that the motors on both sides of a load distribution do not match. The row name
        /// is the tooltip text id, chosen by the load distribution type.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4LoadDistributionMotorOrderNumberWarning()
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            string iconTooltip = null;

            if (IsSuitabilityDataAvailable)
            {
                var loadDistributionType = GetMotorDetailsResult?.LoadDistributionType ?? LoadDistributionType.None;

                // A null match flag counts as matching and gives the Unknown icon. Only an
                // explicit false gives the Warning icon and expands the row.
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(
                    (GetMotorDetailsResult?.LoadDistributionMotorSidesMatch ?? true)
                        ? ValidationResult.Unknown
                        : ValidationResult.Warning);

                warning = GetMotorDetailsResult?.LoadDistributionMotorSidesMatch == false;

                // Gantry and main/sub each have their own text id. For any other type the name
                // stays null.
                if (loadDistributionType.Equals(LoadDistributionType.Gantry))
                {
                    iconTooltip = "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title";
                }

                if (loadDistributionType.Equals(LoadDistributionType.MainSub))
                {
                    iconTooltip = "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Title";
                }
            }

            return new SuitabilityDetailModel(
                suitabilityName: iconTooltip,
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                warning);
        }

        /// <summary>
        /// Status-only row for the operating conditions check of the motor.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4OperationConditions(bool showDetails)
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.OkOperatingConditions);
                warning = DimStatusMotor.OkOperatingConditions == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_Operating_Conditions",
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Status-only row for the check of the selected frequency converter.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4SelectedFreqConv(bool showDetails)
        {
            var warning = false;
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            if (IsSuitabilityDataAvailable)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(DimStatusMotor.OkSelectedFreqConv);
                warning = DimStatusMotor.OkSelectedFreqConv == ValidationResult.Error;
            }

            return new SuitabilityDetailModel(
                "ID_SelectedFreqConverter",
                string.Empty,
                string.Empty,
                string.Empty,
                icon,
                _isPending,
                showDetails || warning);
        }

        /// <summary>
        /// Shows the gearbox lever arm in millimetres, and marks it with a tooltip and the changed
        /// flag when a configuration change touched it. It relies on GearBoxDimensioningResults
        /// being present, which the caller only guarantees through the availability gate.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4LeverArm(bool showDetails)
        {
            (bool isChanged, var tooltip)
                = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                    GetMotorDetailsResult.ConfigurationChanges?.GearboxLeverArmChangeByConfigInfo,
                    Siemens.Sizer.UnitHandling.Ids.UnitId.MilliM,
                    _globalization,
                    UnitGlobalization);

            return GetSuitabilityDetailModel("ID_MechanicalUtilization_LeverArm", GetMotorDetailsResult.GearedMotorData.GearBoxDimensioningResults.LeverArm, "ID_Length_mm", showDetails, tooltip, isChanged);
        }

        /// <summary>
        /// The configuration change lookup and the millimetre unit work the same way as for the
        /// lever arm.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4ShaftLength(bool showDetails)
        {
            (bool isChanged, var tooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                GetMotorDetailsResult.ConfigurationChanges?.GearboxShaftLengthChangeByConfigInfo,
                Siemens.Sizer.UnitHandling.Ids.UnitId.MilliM,
                _globalization,
                UnitGlobalization);

            // A shaft length from the gearbox consequences is used as it is. Otherwise the catalog
            // shaft length is scaled by 1000 to match the "ID_Length_mm" unit, so a catalog 0.05
            // shows as 50.
            return GetSuitabilityDetailModel(
                "ID_MechanicalUtilization_ShaftLength",
                GetMotorDetailsResult.GearboxConsequences?.ShaftLength?.Value
                    ?? GetMotorDetailsResult.GearedMotorData.GearBoxData.ShaftLength * 1000.0,
                "ID_Length_mm",
                showDetails,
                tooltip,
                isChanged);
        }

        /// <summary>
        /// The same steps as the shaft length, for the shaft diameter: the consequence value first,
        /// otherwise the catalog value times 1000, shown in millimetres.
        /// </summary>
        private SuitabilityDetailModel CreateSuitabilityDetailModel4ShaftDiameter(bool showDetails)
        {
            (bool isChanged, var tooltip) = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                GetMotorDetailsResult.ConfigurationChanges?.GearboxShaftDiameterChangeByConfigInfo,
                Siemens.Sizer.UnitHandling.Ids.UnitId.MilliM,
                _globalization,
                UnitGlobalization);

            return GetSuitabilityDetailModel(
                "ID_MechanicalUtilization_ShaftDiameter",
                GetMotorDetailsResult.GearboxConsequences?.ShaftDiameter?.Value
                    ?? GetMotorDetailsResult.GearedMotorData.GearBoxData.ShaftDiameter * 1000.0,
                "ID_Length_mm",
                showDetails,
                tooltip,
                isChanged);
        }
    }
}

/*
 * Builds the rows a motor details view shows for a rotary motor: suitability checks with value,
 * limit, unit and status icon, mechanical brake checks, operating points, operating frequency and
 * field weakening factor. It also hands inertia, regenerative power and integrated-component data
 * to shared builders. Each public method reads the detail result, ambient conditions and
 * dimensioning specifications fixed by the constructor and turns them into SuitabilityDetailModel
 * or DetailModel objects. For suitability, GetSuitabilityData fills a SuitabilityVars holder with
 * Unknown icons and placeholder strings, overwrites them through the Set* helpers only when detail
 * data is usable, and then AddSuitabilityModels emits the rows in a fixed order. Several builders
 * check the base class's pending and error flags and fall back to placeholder rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Frontend.Common.Models;
using Cyravex.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

using JetBrains.Annotations;
using Compare = Siemens.Sizer.Significance.Compare;
namespace Desktop.Motor.UI.Frontend
{
    /// <summary>
    /// Supplies rotary-motor data to the row builders of DetailFactory. Every input is captured in
    /// readonly fields at construction, so an instance is a snapshot of one detail result and has
    /// to be rebuilt to reflect new data.
    /// </summary>
    public class RotaryMotorDetailFactory : DetailFactory
    {
        /// <summary>
        /// Source of nearly every displayed value, and may be null. Public entry points read it
        /// through null-conditional operators. PopulateSuitabilityVariables and the Set* helpers
        /// dereference it directly, and within this class they run only after GetSuitabilityData
        /// has confirmed that the result, its product data and its operational data exist.
        /// </summary>
        private readonly GetMotorDetailsResult _getMotorDetailsResult;
        /// <summary>
        /// Provides installation altitude, ambient temperature and coolant conditions, which are
        /// compared against catalog maxima in the suitability rows.
        /// </summary>
        private readonly AmbientConditionsMotor _motorAmbientConditions;
        /// <summary>
        /// Supplies the requested optimization target, efficiency class and pole/speed/frequency
        /// selection used by SetOptimizedFor, SetIconPath4EnergyEfficiency and SetMotorFrequency.
        /// </summary>
        private readonly MotorDimensioningSpecifications _dimensioningSpecifications;
        /// <summary>
        /// Nullable, and compared only against MotorSolution.Servo, so a null value behaves like
        /// any non-servo solution and hides the speed utilization row.
        /// </summary>
        private readonly MotorSolution? _motorSolution;
        /// <summary>
        /// When true, the speed utilization, insulation strength, motor-converter combination and
        /// selected converter rows are left out, and the terminal voltage row takes the supply
        /// voltage label.
        /// </summary>
        private readonly bool _isConverterIntegrated;
        /// <summary>
        /// Created once per factory instance. Value/limit pairs are converted through it together,
        /// so each pair comes back with one shared unit string for display.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Only stores its arguments. The pending flag, error flag and globalization go to the base
        /// class, whose _isPending, _errorOccurred and _globalization fields the methods below
        /// read.
        /// </summary>
        public RotaryMotorDetailFactory(bool isPending, bool errorOccurred, GetMotorDetailsResult getMotorDetailsResult, AmbientConditionsMotor motorAmbientConditions, MotorDimensioningSpecifications dimensioningSpecifications, MotorSolution? motorSolution, bool isConverterIntegrated, ISizerGlobalization globalization)
            : base(isPending, errorOccurred, globalization)
        {
            _getMotorDetailsResult = getMotorDetailsResult;
            _motorAmbientConditions = motorAmbientConditions;
            _dimensioningSpecifications = dimensioningSpecifications;
            _motorSolution = motorSolution;
            _isConverterIntegrated = isConverterIntegrated;
        }

        /// <summary>
        /// Returns the suitability rows in display order. The variables start as placeholders and
        /// are populated only when the result is neither pending nor failed and the product exists
        /// in the database with operational data. Rows are built in every case, so missing data
        /// yields placeholder rows with Unknown icons rather than an empty sequence. Rows left
        /// null, such as a thermal static torque row that was never built, are filtered out at the
        /// end.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
        {
            // Stays null when population is skipped. The final filter then removes the null entry
            // instead of handing it to the view.
            SuitabilityDetailModel thermalStaticTorqueModel = null;
            // Starts as an empty list rather than null, so AddRange in AddSuitabilityModels still
            // works when population is skipped and no overload rows exist.
            IList<SuitabilityDetailModel> overloadModels = new List<SuitabilityDetailModel>();

            // Placeholders are prepared before the data check, so the holder is complete even when
            // nothing below overwrites it.
            SuitabilityVars vars = PrepareSuitabilityVariables();

            // The null-conditional comparison treats a null result as unavailable, and &&
            // short-circuits before MotorProductData is read, so no null dereference occurs on
            // this test.
            if (!_isPending && !_errorOccurred && (_getMotorDetailsResult?.ProductAvailableInDatabase == true
                                                   && _getMotorDetailsResult.MotorProductData.IsOperationalDataAvailable))
            {
                // Writes into vars in place and returns, through out parameters, the two kinds of
                // rows that are not kept in vars.
                PopulateSuitabilityVariables(vars, showDetails, out thermalStaticTorqueModel, out overloadModels);
            }

            // Rows go into an ObservableCollection. The caller only receives the filtered
            // enumeration, not the collection itself.
            var suitabilityDetailModel = new ObservableCollection<SuitabilityDetailModel>();

            // The display order is set entirely by the order of Add calls inside
            // AddSuitabilityModels.
            AddSuitabilityModels(suitabilityDetailModel, vars, thermalStaticTorqueModel, overloadModels, showDetails);

            // Where is deferred: the filter runs each time the caller enumerates the returned
            // sequence, over the same collection.
            return suitabilityDetailModel.Where(x => x != null);
        }

        /// <summary>
        /// Every icon field starts as the Unknown result icon, so rows built without population, or
        /// checks skipped for this motor type, still carry a status image. Each icon comes from its
        /// own ImageProvider instance built with the current globalization.
        /// </summary>
        private SuitabilityVars PrepareSuitabilityVariables()
        {
            return new SuitabilityVars
            {
                IconPath4ThermalUtilization = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4SpeedUtilization = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4MaxUtilization = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4MaxLoadTorque = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4MaxLoadSpeed = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4MaxLoadSpeedWithoutVpm = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4TerminalVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4DcLinkVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4InstallationAltitude = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4AmbientTemperature = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4EnergyEfficiency = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4MotorFrequency = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4OptimizedFor = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4Combination = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4DimensioningSpecs = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4PortfolioSelection = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4SafetyChecks = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4OperatingConditions = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4SelectedFreqConv = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4CurrentComputable = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
                IconPath4LoadDistributionMotorOrderNumberWarning = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown),
            };
        }

        /// <summary>
        /// Reads dimensioning status, dimensioning results, electrical braking checks, catalog data
        /// and voltage data from the detail result, then writes display strings, icons and show
        /// flags into vars. A show flag normally becomes true only when its status is Error, which
        /// forces the row open even if details are collapsed. Energy efficiency is the exception.
        /// Relies on the caller's guard that the result and its operational data exist.
        /// </summary>
        private void PopulateSuitabilityVariables(SuitabilityVars vars, bool showDetails, out SuitabilityDetailModel thermalStaticTorqueModel, out IList<SuitabilityDetailModel> overloadModels)
        {
            // Local aliases. None of them is null-checked here, so dimensioning results, status,
            // catalog data and voltage data must be present whenever operational data is
            // available.
            var dimensioningResults = _getMotorDetailsResult.DimensioningResults;
            var electricalBrakingChecksResult = _getMotorDetailsResult.ElectricalBrakingChecksResult;
            var dimensioningStatus = _getMotorDetailsResult.DimensioningStatus;
            var catalogData = _getMotorDetailsResult.CatalogData;
            var motorVoltageData = _getMotorDetailsResult.MotorVoltageData;

            // The helper combines the minimum and maximum mains voltage status with the thermal
            // utilization status and value. Item1 becomes the thermal utilization icon. Item2, a
            // ValidationResult, is kept in validationResult for the terminal voltage block further
            // down. Items 3 to 5 are the thermal value, limit and unit.
            var validationResult = SetTerminalVoltageValidationResult(dimensioningStatus, dimensioningResults, vars.ThermalUtilization, vars.ThermalUtilizationLimit, vars.ThermalUtilizationUnit);
            vars.IconPath4ThermalUtilization = validationResult.Item1;
            vars.ThermalUtilization = validationResult.Item3;
            vars.ThermalUtilizationLimit = validationResult.Item4;
            vars.ThermalUtilizationUnit = validationResult.Item5;

            // Overload rows are built apart from vars and inserted after the maximum torque
            // utilization row. Their common status comes from the overload utilization check.
            overloadModels = Helper.GetOverloadModels(dimensioningStatus.LoadMotor.Ok_Mot_Overload_Utilization, dimensioningResults.OverloadResults);

            // Ref parameters let SetSpeedUtilization leave the placeholder strings untouched when
            // no speed utilization value exists, while it still sets the icon and show flag from
            // the status.
            vars.IconPath4SpeedUtilization = SetSpeedUtilization(dimensioningStatus.LoadMotor.Ok_Mot_Speed_Utilization, dimensioningResults.SpeedUtilization, ref vars.SpeedUtilization, ref vars.SpeedUtilizationLimit, ref vars.SpeedUtilizationUnit, ref vars.ShowSpeedUtilization);

            // The derated thermal static torque may be null when AdjustedData is missing.
            // showDetails is passed straight through because AddSuitabilityModels adds this row as
            // it is.
            thermalStaticTorqueModel = Helper.GetDetailThermalStaticTorque(_getMotorDetailsResult.AdjustedData?.ThermalStaticTorqueDerated, dimensioningStatus.LoadMotor.Ok_Mot_Static_WorkLoad_Thermal,
                dimensioningResults.MaxStaticLoadTorqueAtLowSpeed, dimensioningResults.DimensionedByEffectiveTorque, showDetails);

            // Maximum torque utilization returns no show flag. Its row is always built with
            // showDetails true, so none is needed.
            vars.IconPath4MaxUtilization = SetMaxUtilization(dimensioningResults, dimensioningStatus, electricalBrakingChecksResult, out vars.MaxUtilization, out vars.MaxUtilizationLimit, out vars.MaxUtilizationUnit);

            // Torque limit comes from the catalog maximum mechanical torque, which is why
            // catalogData is passed here but not to SetMaxLoadSpeed.
            vars.IconPath4MaxLoadTorque = SetMaxLoadTorque(dimensioningResults, dimensioningStatus, electricalBrakingChecksResult, catalogData, out vars.MaxLoadTorque, out vars.MaxLoadTorqueLimit, out vars.MaxLoadTorqueUnit, out vars.ShowMaxLoadTorque);

            // The show flag returned here is OR-ed with showDetails when the row is built, so an
            // Error status keeps the maximum speed row open.
            vars.IconPath4MaxLoadSpeed = SetMaxLoadSpeed(dimensioningResults, dimensioningStatus, electricalBrakingChecksResult, out vars.MaxLoadSpeed,
                out vars.MaxLoadSpeedLimit, out vars.MaxLoadSpeedUnit, out vars.ShowMaxLoadSpeed);

            // Only asynchronous motors get a speed without VPM. For other technologies that row
            // keeps its placeholder strings, the Unknown icon and a false show flag, so it stays
            // closed.
            if (MotorTechnology.Asynchronous == catalogData.MotorTechnology)
            {
                // The out flag comes first and the three strings follow as ref parameters,
                // matching that method's signature, which requires a non-null value string on
                // entry.
                vars.IconPath4MaxLoadSpeedWithoutVpm = SetMaxLoadSpeedWithoutVpm(dimensioningResults.MaxLoadSpeed, dimensioningStatus, electricalBrakingChecksResult,
                    out vars.ShowMaxLoadSpeedWithoutVpm, ref vars.MaxLoadSpeedWithoutVpm, ref vars.MaxLoadSpeedWithoutVpmLimit, ref vars.MaxLoadSpeedWithoutVpmUnit);

                // An info text is added when operational data forbids VPM and the catalog maximum
                // speed differs from the adjusted maximum speed without VPM, as checked by the
                // tolerance-based double comparison.
                if (_getMotorDetailsResult.MotorProductData.IsOperationalDataAvailable
                    && _getMotorDetailsResult.MotorProductData.OperationalData.Allow_vpm == false
                    && !Compare.Double.IsEqual(_getMotorDetailsResult.MotorProductData.OperationalData.MaxSpeed, _getMotorDetailsResult.AdjustedData?.MaxSpeedWithoutVpm))
                {
                    // Translated here, not passed as an ID, because the row constructor takes this
                    // text as it is.
                    vars.MaxLoadSpeedInfoText = _globalization.GetTranslatedText("ID_MaxLoadSpeed_Info");
                }
            }
            // Finds out whether a configuration change altered the maximum speed and builds a
            // tooltip with the value formatted in angular velocity units.
            var changedByConfigInformation = ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(_getMotorDetailsResult?.ConfigurationChanges?.MaxSpeedChangeByConfigInfo,
                UnitId.AngularVelocity, _globalization, UnitGlobalization);
            vars.IsMaxSpeedChanged = changedByConfigInformation.changedByConfig;
            // An info text set above takes priority. The configuration tooltip is used only when
            // that text is still null, which is why MaxLoadSpeedInfoText has no empty-string
            // default.
            vars.MaxLoadSpeedInfoText = vars.MaxLoadSpeedInfoText ?? changedByConfigInformation.tooltip;

            // Minimum and maximum terminal voltage are converted as a pair so both range ends are
            // expressed in the single returned unit.
            var terminalVoltageLimitRange = UnitGlobalization.ConvertValuesToOptimalUnit(catalogData.MinTerminalVoltage, catalogData.MaxTerminalVoltage, UnitGroupId.Voltage);
            // Joins the two converted ends with a hyphen. For example, ends of 400 and 690 produce
            // the text 400-690, while the unit is stored separately in TerminalVoltageUnit.
            vars.TerminalVoltageLimitRange = terminalVoltageLimitRange.Item1 + "-" + terminalVoltageLimitRange.Item2;
            vars.TerminalVoltageUnit = terminalVoltageLimitRange.Item3;
            // The icon comes from the voltage ValidationResult returned at the start of this
            // method, not from a status read at this point.
            vars.IconPath4TerminalVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult.Item2);

            // Only the converted number is kept. The row shows it with the unit taken from the
            // range conversion above.
            vars.TerminalVoltage = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(motorVoltageData.MotorTerminalVoltage, 3), UnitGroupId.Voltage).Item1;
            // The voltage range row is forced open only when the voltage check failed.
            vars.ShowTerminalVoltageRange = validationResult.Item2 == ValidationResult.Error;
            // Stores a text ID, not translated text. It becomes the terminal voltage row's title
            // in AddSuitabilityModels.
            vars.TerminalVoltageLabel = _isConverterIntegrated ? "Sizer_ID_SupplyVoltage" : "ID_MotorTerminalVoltage";

            // Actual and maximum DC link voltage are converted as a pair so limit and unit agree.
            // The same conversion is repeated on the next line only to take the unit.
            vars.DcLinkVoltageLimit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(motorVoltageData.DcLinkVoltage), catalogData.MaxDCLinkVoltage, UnitGroupId.Voltage).Item2;
            vars.DcLinkVoltageUnit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(motorVoltageData.DcLinkVoltage), catalogData.MaxDCLinkVoltage, UnitGroupId.Voltage).Item3;
            // The DC link row's icon reflects the mains DC link voltage status directly.
            vars.IconPath4DcLinkVoltage = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.Mains.Ok_Voltage_DC_Link);
            // The displayed DC link value comes from its own conversion, while the limit and unit
            // come from the paired conversion above.
            vars.DcLinkVoltage = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(motorVoltageData.DcLinkVoltage, 3), UnitGroupId.Voltage).Item1;
            // Forced open only on Error, like the other mains and environment checks.
            vars.ShowDcLinkVoltage = dimensioningStatus.Mains.Ok_Voltage_DC_Link == ValidationResult.Error;

            // Altitude and its catalog maximum are converted together. The same conversion is
            // repeated three times, taking the limit, the value and the unit from identical
            // tuples, so all three share one unit.
            vars.InstallationAltitudeLimit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.InstallationAltitude), catalogData.MaxInstallationAltitude, UnitGroupId.Height).Item2;
            vars.InstallationAltitude = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.InstallationAltitude), catalogData.MaxInstallationAltitude, UnitGroupId.Height).Item1;
            vars.InstallationAltitudeUnit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.InstallationAltitude), catalogData.MaxInstallationAltitude, UnitGroupId.Height).Item3;
            // The status comes from the environment altitude check, independent of the strings
            // computed above.
            vars.IconPath4InstallationAltitude = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.Environment.Ok_Altitude);
            vars.ShowInstallationAltitude = dimensioningStatus.Environment.Ok_Altitude == ValidationResult.Error;

            // Same paired conversion as for altitude, with the catalog maximum ambient temperature
            // as limit, repeated for limit, value and unit.
            vars.AmbientTemperatureLimit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.AmbientTemperature), catalogData.MaxAmbientTemperature, UnitGroupId.Temperature).Item2;
            vars.AmbientTemperature = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.AmbientTemperature), catalogData.MaxAmbientTemperature, UnitGroupId.Temperature).Item1;
            vars.AmbientTemperatureUnit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)_motorAmbientConditions.CommonConditions.AmbientTemperature), catalogData.MaxAmbientTemperature, UnitGroupId.Temperature).Item3;
            // Icon and show flag both derive from the environment ambient temperature status.
            vars.IconPath4AmbientTemperature = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.Environment.Ok_AmbientTemperature);
            vars.ShowAmbientTemperature = dimensioningStatus.Environment.Ok_AmbientTemperature == ValidationResult.Error;

            // Energy efficiency and motor frequency apply only to catalog types carrying the
            // MainsMotorAtConverter flag. HasFlag tests the bit, so combined type values also
            // qualify. For other types the fields keep placeholders, and the Add helpers skip
            // these rows anyway.
            if (catalogData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
            {
                // Efficiency has no unit field, since its value and limit are class texts.
                vars.IconPath4EnergyEfficiency = SetIconPath4EnergyEfficiency(dimensioningStatus, out vars.EnergyEfficiency, out vars.EnergyEfficiencyLimit, out vars.ShowEnergyEfficiency);
                vars.IconPath4MotorFrequency = SetMotorFrequency(catalogData, dimensioningStatus, out vars.MotorFrequency, out vars.MotorFrequencyLimit, out vars.MotorFrequencyUnit, out vars.ShowMotorFrequency);
            }

            // Same flag test as above, this time for the optimized-for check.
            if (catalogData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
            {
                // Optimized-for strings are translated texts, not numbers, so no unit conversion
                // happens here.
                vars.IconPath4OptimizedFor = SetOptimizedFor(dimensioningStatus, out vars.OptimizedFor, out vars.OptimizedForLimit, out vars.ShowOptimizedFor);
            }

            // The combination row carries no value strings. Its icon and show flag convey the
            // drive-system constraint status.
            vars.IconPath4Combination = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.Constraints.Ok_DriveSystem);
            vars.ShowCombination = dimensioningStatus.Constraints.Ok_DriveSystem == ValidationResult.Error;

            // Dimensioning specifications are reported as one overall status, shown only as an
            // icon.
            vars.IconPath4DimensioningSpecs = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.Ok_DimensioningSpecs);
            vars.ShowDimensioningSpecs = dimensioningStatus.Ok_DimensioningSpecs == ValidationResult.Error;

            // Uses the portfolio sum state that leaves safety out. The safety encoder check is
            // reported on its own row.
            vars.IconPath4PortfolioSelection = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.PortfolioSettings.SumStateWithoutSafety);
            vars.PortfolioSettingsHasError = dimensioningStatus.PortfolioSettings.SumStateWithoutSafety == ValidationResult.Error;

            // Motor encoder safety is taken from the portfolio settings but shown separately from
            // the portfolio summary.
            vars.IconPath4SafetyChecks = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.PortfolioSettings.OkMotorEncoder4Safety);
            vars.SafetyChecksHaveError = dimensioningStatus.PortfolioSettings.OkMotorEncoder4Safety == ValidationResult.Error;

            // Operating conditions and the selected converter below are pure status rows that are
            // opened only on Error.
            vars.IconPath4OperatingConditions = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.OkOperatingConditions);
            vars.OperatingConditionsHasError = dimensioningStatus.OkOperatingConditions == ValidationResult.Error;

            vars.IconPath4SelectedFreqConv = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.OkSelectedFreqConv);
            vars.SelectedFreqConvHasError = dimensioningStatus.OkSelectedFreqConv == ValidationResult.Error;

            // Any missing link in the chain to the current calculability status falls back to
            // Unknown for the icon. The comparison on the next line is then false, so the row is
            // not forced open.
            vars.IconPath4CurrentComputable = new ImageProvider(_globalization).GetDimensioningIcon4Result(_getMotorDetailsResult?.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Unknown);
            vars.ShowCurrentComputable = _getMotorDetailsResult?.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable == ValidationResult.Error;

            if (_getMotorDetailsResult != null)
            {
                // Says whether both motor sides of a load distribution match. This decides whether
                // the order-number warning appears.
                var loadDistributionMotorSidesEqual = _getMotorDetailsResult.LoadDistributionMotorSidesMatch;
                var loadDistributionType = _getMotorDetailsResult.LoadDistributionType;
                // Sets the warning title for Gantry or MainSub load distributions. Other types
                // leave the empty default title.
                HandleLoadDistributionType(loadDistributionType, loadDistributionMotorSidesEqual, ref vars.LoadDistributionMotorOrderNumberWarningTitle, ref vars.IconPath4LoadDistributionMotorOrderNumberWarning, ref vars.ShowLoadDistributionMotorOrderNumberWarning);
                // Matching motor sides give the Unknown icon and a hidden warning. Differing sides
                // give the Ok icon and a visible warning.
                vars.IconPath4LoadDistributionMotorOrderNumberWarning = new ImageProvider(_globalization).GetDimensioningIcon4Result(loadDistributionMotorSidesEqual ? ValidationResult.Unknown : ValidationResult.Ok);
                vars.ShowLoadDistributionMotorOrderNumberWarning = !loadDistributionMotorSidesEqual;
            }
        }

        /// <summary>
        /// Appends the rows in their fixed display order. Most rows OR their show flag with
        /// showDetails, so a failed check stays visible even when details are collapsed. Rows are
        /// added even when population was skipped and then carry placeholder strings and Unknown
        /// icons. Rows are left out only for conditions on solution type, converter integration and
        /// catalog type.
        /// </summary>
        private void AddSuitabilityModels(ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, SuitabilityVars vars, SuitabilityDetailModel thermalStaticTorqueModel, IList<SuitabilityDetailModel> overloadModels, bool showDetails)
        {
            // Thermal utilization and maximum torque utilization are always passed showDetails
            // true, whatever the argument is.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_ThermalUtilization",
                vars.ThermalUtilization,
                vars.ThermalUtilizationLimit,
                vars.ThermalUtilizationUnit,
                vars.IconPath4ThermalUtilization,
                _isPending, showDetails: true));

            // Unit and limit come from SetMaxUtilization, whose limit is always 100 in the
            // relative change group.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_MaxTorqueUtilization",
                vars.MaxUtilization,
                vars.MaxUtilizationLimit,
                vars.MaxUtilizationUnit,
                vars.IconPath4MaxUtilization,
                _isPending, showDetails: true));

            // Overload rows go directly after the two utilization rows. When population is skipped
            // this list is empty and nothing is added.
            suitabilityDetailModel.AddRange(overloadModels);

            // Speed utilization is shown only for servo solutions without an integrated converter.
            // A null solution fails the equality test and hides the row.
            if (_motorSolution == MotorSolution.Servo && !_isConverterIntegrated)
            {
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "Sizer_ID_SpeedUtilization",
                    vars.SpeedUtilization,
                    vars.SpeedUtilizationLimit,
                    vars.SpeedUtilizationUnit,
                    vars.IconPath4SpeedUtilization,
                    _isPending,
                    showDetails: showDetails || vars.ShowSpeedUtilization));
            }

            // Maximum mechanical torque is opened by the caller's request or by its own Error
            // status.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_MaxMechanicalTorque",
                vars.MaxLoadTorque,
                vars.MaxLoadTorqueLimit,
                vars.MaxLoadTorqueUnit,
                vars.IconPath4MaxLoadTorque,
                _isPending,
                showDetails: showDetails || vars.ShowMaxLoadTorque));

            // May be null. The Where filter in GetSuitabilityData removes it before the caller
            // sees the rows.
            suitabilityDetailModel.Add(thermalStaticTorqueModel);

            // Uses AND instead of OR. This row opens only when details are requested and VPM is
            // allowed, and no status can force it open.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_MaxSpeedWithoutVPM",
                vars.MaxLoadSpeedWithoutVpm,
                vars.MaxLoadSpeedWithoutVpmLimit,
                vars.MaxLoadSpeedWithoutVpmUnit,
                vars.IconPath4MaxLoadSpeedWithoutVpm,
                _isPending,
                showDetails: showDetails && vars.ShowMaxLoadSpeedWithoutVpm));

            // This constructor overload also takes the maximum speed info text and the flag saying
            // whether configuration changed the maximum speed, both prepared in
            // PopulateSuitabilityVariables.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_MaxMotorSpeed",
                vars.MaxLoadSpeed,
                vars.MaxLoadSpeedLimit,
                vars.MaxLoadSpeedUnit,
                vars.IconPath4MaxLoadSpeed,
                vars.MaxLoadSpeedInfoText,
                _isPending,
                showDetails: showDetails || vars.ShowMaxLoadSpeed,
                vars.IsMaxSpeedChanged));

            // The title is the text ID chosen by converter integration, and the limit is the
            // hyphenated minimum-maximum range string.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                vars.TerminalVoltageLabel,
                vars.TerminalVoltage,
                vars.TerminalVoltageLimitRange,
                vars.TerminalVoltageUnit,
                vars.IconPath4TerminalVoltage,
                _isPending,
                showDetails: showDetails || vars.ShowTerminalVoltageRange));

            // Insulation strength shows DC link voltage against the catalog maximum and is omitted
            // when the converter is integrated.
            if (!_isConverterIntegrated)
            {
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "ID_InsulationStrength",
                    vars.DcLinkVoltage,
                    vars.DcLinkVoltageLimit,
                    vars.DcLinkVoltageUnit,
                    vars.IconPath4DcLinkVoltage,
                    _isPending,
                    showDetails: showDetails || vars.ShowDcLinkVoltage));
            }

            // Installation altitude is always added, with placeholder strings when nothing was
            // populated.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_InstallationAltitude",
                vars.InstallationAltitude,
                vars.InstallationAltitudeLimit,
                vars.InstallationAltitudeUnit,
                vars.IconPath4InstallationAltitude,
                _isPending,
                showDetails: showDetails || vars.ShowInstallationAltitude));

            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_AmbientTemperature",
                vars.AmbientTemperature,
                vars.AmbientTemperatureLimit,
                vars.AmbientTemperatureUnit,
                vars.IconPath4AmbientTemperature,
                _isPending,
                showDetails: showDetails || vars.ShowAmbientTemperature));

            // The coolant temperature row is built by the base class from the motor's basic data
            // and the ambient conditions. The null-conditional chain may pass null basic data.
            AddCoolantTemperature(showDetails, suitabilityDetailModel, _getMotorDetailsResult?.MotorProductData?.BasicData, _motorAmbientConditions);

            // Efficiency, frequency and optimized-for rows are added only when catalog data exists
            // and the catalog type carries MainsMotorAtConverter.
            AddCatalogDataDetails(showDetails, suitabilityDetailModel, vars.EnergyEfficiency, vars.EnergyEfficiencyLimit, vars.IconPath4EnergyEfficiency, vars.ShowEnergyEfficiency, vars.MotorFrequency, vars.MotorFrequencyLimit, vars.MotorFrequencyUnit, vars.IconPath4MotorFrequency, vars.ShowMotorFrequency, vars.OptimizedFor, vars.OptimizedForLimit, vars.IconPath4OptimizedFor, vars.ShowOptimizedFor);

            // The motor-converter combination row is another row dropped for integrated
            // converters.
            if (!_isConverterIntegrated)
            {
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "ID_MotorConverterCombination",
                    vars.Combination,
                    vars.CombinationLimit,
                    vars.CombinationUnit,
                    vars.IconPath4Combination,
                    _isPending,
                    showDetails: showDetails || vars.ShowCombination));
            }

            // Shows only the overall dimensioning specification status, since its value strings
            // stay empty.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_Dimensioning_Specifications",
                vars.DimensioningSpecs,
                vars.DimensioningSpecsLimit,
                vars.DimensioningSpecsUnit,
                vars.IconPath4DimensioningSpecs,
                _isPending,
                showDetails: showDetails || vars.ShowDimensioningSpecs));

            // A status-only row: value, limit and unit are passed as empty strings and the icon
            // alone carries the result.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_Axis_PortfolioSelection",
                string.Empty,
                string.Empty,
                string.Empty,
                vars.IconPath4PortfolioSelection,
                _isPending,
                showDetails: showDetails || vars.PortfolioSettingsHasError));

            // Safety encoder checks are a separate status-only row next to the portfolio summary,
            // which leaves safety out.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "Sizer_ID_MotorEncoderSafetyChecks",
                string.Empty,
                string.Empty,
                string.Empty,
                vars.IconPath4SafetyChecks,
                _isPending,
                showDetails: showDetails || vars.SafetyChecksHaveError));

            // The current calculability row opens only when the status is Error. A missing status
            // counted as Unknown does not open it.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_ValidationOfCurrentCalculability",
                string.Empty,
                string.Empty,
                string.Empty,
                vars.IconPath4CurrentComputable,
                _isPending,
                showDetails: showDetails || vars.ShowCurrentComputable));

            // Operating conditions follow the same status-only pattern.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                "ID_Operating_Conditions",
                string.Empty,
                string.Empty,
                string.Empty,
                vars.IconPath4OperatingConditions,
                _isPending,
                showDetails: showDetails || vars.OperatingConditionsHasError));


            // The selected converter row only makes sense for a separate converter, so it is
            // dropped when one is integrated.
            if (!_isConverterIntegrated)
            {
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "ID_SelectedFreqConv",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    vars.IconPath4SelectedFreqConv,
                    _isPending,
                    showDetails: showDetails || vars.SelectedFreqConvHasError));
            }

            // Last row. Its show argument is the warning flag alone, so a caller's showDetails
            // request does not open it. The title may be the empty default when neither Gantry nor
            // MainSub applied.
            suitabilityDetailModel.Add(new SuitabilityDetailModel(
                vars.LoadDistributionMotorOrderNumberWarningTitle,
                string.Empty,
                string.Empty,
                string.Empty,
                vars.IconPath4LoadDistributionMotorOrderNumberWarning,
                _isPending,
                vars.ShowLoadDistributionMotorOrderNumberWarning));
        }

        /// <summary>
        /// Checks for missing catalog data before calling the three helpers, which read
        /// CatalogData.Type without null checks and would otherwise throw.
        /// </summary>
        private void AddCatalogDataDetails(bool showDetails, ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, string energyEfficiency, string energyEfficiencyLimit, ImageSource iconPath4EnergyEfficiency, bool showEnergyEfficiency, string motorFrequency, string motorFrequencyLimit, string motorFrequencyUnit, ImageSource iconPath4MotorFrequency, bool showMotorFrequency, string optimizedFor, string optimizedForLimit, ImageSource iconPath4OptimizedFor, bool showOptimizedFor)
        {
            if (_getMotorDetailsResult?.CatalogData != null)
            {
                AddCatalogDataDetailEnergyEfficiencyClass(suitabilityDetailModel, showDetails, energyEfficiency, energyEfficiencyLimit,
                    iconPath4EnergyEfficiency, showEnergyEfficiency);

                AddCatalogDataDetailMotorFrequency(suitabilityDetailModel, showDetails, motorFrequency, motorFrequencyLimit,
                    motorFrequencyUnit, iconPath4MotorFrequency, showMotorFrequency);

                AddCatalogDataDetailOptimizedFor(suitabilityDetailModel, showDetails, optimizedFor, optimizedForLimit,
                    iconPath4OptimizedFor, showOptimizedFor);
            }
        }

        /// <summary>
        /// Passes the regenerative powers, which may be null, to the base builder. No pending or
        /// error check is made here.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetRegenerativePowersData()
        {
            return GetRegenerativePowersData(_getMotorDetailsResult?.MotorRegenerativePowers);
        }

        /// <summary>
        /// Builds the brake check rows. Data is read only when not pending and free of errors.
        /// Otherwise, or when order number, brake catalog data or check result is missing,
        /// placeholder rows come back. With show true only the motor braking safety factor row is
        /// returned. With show false the gravitational torque row, that row and the load safety
        /// factor row are returned.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyStopCheck)
        {
            // Defaults used when data is not read. isServo false selects the asynchronous label
            // path, and hasValidBrakeData false keeps every row at its placeholder values.
            MechanicalBrakeCheckResult checkResult = null;
            MechanicalBrakeCatalogData catalogData = null;
            MechanicalBrakeCheckStatus checkStatus = null;
            MechanicalBrakeCheckLimits limits = null;
            bool isServo = false;
            bool hasValidBrakeData = false;

            if (!_isPending && !_errorOccurred)
            {
                // Every step of the chain is null-conditional, so a missing dimensioning section
                // leaves all four brake objects null.
                var dimensioningData = _getMotorDetailsResult?.CompleteDimensioningData?.MechanicalBrakeDimensioningData;

                checkResult = dimensioningData?.MechanicalBrakeCheckResult;
                catalogData = dimensioningData?.MechanicalBrakeCatalogData;
                checkStatus = dimensioningData?.MechanicalBrakeCheckStatus;
                limits = dimensioningData?.MechanicalBrakeCheckLimits;
                // A null catalog or result falls back to false, which selects the asynchronous
                // label and the tooltips later.
                isServo = _getMotorDetailsResult?.CatalogData?.Type.IsTreatedAsServo() ?? false;
                // Validity needs an order number, brake catalog data and a check result together.
                // Any one of them missing leaves all rows at their defaults.
                hasValidBrakeData = _getMotorDetailsResult?.OrderNumber != null && catalogData != null && checkResult != null;
            }

            // Returns a named tuple so the selection below can pick rows by role instead of by
            // position.
            var models = PrepareBrakeSuitabilityDetails(hasValidBrakeData, checkResult, limits, checkStatus, isServo);

            // Each call returns a new collection, so callers never share rows between calls.
            return show
                ? new ObservableCollection<SuitabilityDetailModel>
                {
                    models.Brake,
                }
                : new ObservableCollection<SuitabilityDetailModel>
                {
                    models.Gravitational,
                    models.Brake,
                    models.Overlay,
                };
        }

        /// <summary>
        /// Produces the three brake rows from defaults that are overwritten only for valid brake
        /// data. Safety factors are formatted without a unit group, and an infinite factor becomes
        /// the translated not-available text: a SafetyFactorMotor of positive infinity displays
        /// that text instead of a number. Servo motors get the synchronous label and no tooltips,
        /// while others get the asynchronous label and both tooltips. Safety factor limits stay
        /// empty.
        /// </summary>
        private (SuitabilityDetailModel Gravitational, SuitabilityDetailModel Brake, SuitabilityDetailModel Overlay) PrepareBrakeSuitabilityDetails(bool hasValidBrakeData, MechanicalBrakeCheckResult checkResult, MechanicalBrakeCheckLimits limits, MechanicalBrakeCheckStatus checkStatus, bool isServo)
        {
            // Placeholder for invalid data: empty value and limit with the not-available unit ID,
            // so the row still renders.
            var valueGravitational = string.Empty;
            var unitGravitational = "ID_NotAvailable";
            var limitGravitational = string.Empty;

            string torqueGravitationalTooltip = string.Empty;
            // Stays the Unknown icon unless valid data supplies a gravitational torque status.
            ImageSource torqueGravitationalImageSource = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);

            // Every safety factor string starts empty. The two limit strings are never assigned
            // below, so those rows always show an empty limit.
            string brakeTorqueToMaxMotorBrakingTorque = string.Empty;
            string brakeTorqueToMaxMotorBrakingTorqueLimit = string.Empty;
            string brakeTorqueToMaxMotorBrakingTorqueTooltip = string.Empty;
            string brakeTorqueToMaxMotorBrakingTorqueLabel = string.Empty;
            string brakeTorqueToMaxLoadBrakingTorque = string.Empty;
            string brakeTorqueToMaxLoadBrakingTorqueLimit = string.Empty;
            string brakeTorqueToMaxLoadBrakingTorqueTooltip = string.Empty;

            // Only in this branch are checkResult, limits and checkStatus dereferenced.
            if (hasValidBrakeData)
            {
                // Gravitational torque and its limit are converted as a pair so they share one
                // torque unit.
                var gravitationalTorque = UnitGlobalization.ConvertValuesToOptimalUnit(checkResult.GravitationalTorque, limits.GravitationalTorqueLimit, UnitGroupId.Torque);
                valueGravitational = gravitationalTorque.Item1;
                limitGravitational = gravitationalTorque.Item2;
                unitGravitational = gravitationalTorque.Item3;

                torqueGravitationalTooltip = _globalization.GetTranslatedText("ID_Brake_GravitationalTorque_Tooltip");
                // The gravitational icon follows the brake check status, not the conversion above.
                torqueGravitationalImageSource = new ImageProvider(_globalization).GetDimensioningIcon4Result(checkStatus.Ok_GravitationalTorque);

                // The infinity test runs on the raw value, so an infinite factor is never passed
                // to the unit conversion.
                brakeTorqueToMaxMotorBrakingTorque = double.IsInfinity(checkResult.SafetyFactorMotor.Value) ? _globalization.GetTranslatedText("ID_NotAvailable") : UnitGlobalization.ConvertValueToOptimalUnit(checkResult.SafetyFactorMotor, UnitGroupId.None).Item1;
                // Servo motors get the synchronous label with no motor tooltip, and other motors
                // get the asynchronous label plus a translated tooltip.
                if (isServo)
                {
                    brakeTorqueToMaxMotorBrakingTorqueLabel = "Sizer_ID_Brake_SafetyFactorSync";
                }
                else
                {
                    brakeTorqueToMaxMotorBrakingTorqueTooltip = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Motor_Tooltip");
                    brakeTorqueToMaxMotorBrakingTorqueLabel = "Sizer_ID_Brake_SafetyFactorAsync";
                }

                // Same infinity handling for the load safety factor.
                brakeTorqueToMaxLoadBrakingTorque = double.IsInfinity(checkResult.SafetyFactorLoad.Value) ? _globalization.GetTranslatedText("ID_NotAvailable") : UnitGlobalization.ConvertValueToOptimalUnit(checkResult.SafetyFactorLoad, UnitGroupId.None).Item1;
                // Only non-servo motors receive the load safety factor tooltip, and the label of
                // that row is the same for both.
                if (!isServo)
                {
                    brakeTorqueToMaxLoadBrakingTorqueTooltip = _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Load_Tooltip");
                }
            }

            // This constructor takes two extra empty strings ahead of value, limit and unit. The
            // row is always built with showDetails true and the tooltip last.
            var torqueGravitational = new SuitabilityDetailModel(
                "ID_Brake_GravitationalTorque",
                string.Empty,
                string.Empty,
                valueGravitational,
                limitGravitational,
                unitGravitational,
                torqueGravitationalImageSource,
                _isPending,
                true,
                torqueGravitationalTooltip);

            // The label is a text ID chosen by servo treatment. It stays empty when brake data was
            // invalid, which leaves this row without a title.
            var brakeTorqueToMaxMotorBrakingTorqueSuitabilityDetail = new SuitabilityDetailModel(
                brakeTorqueToMaxMotorBrakingTorqueLabel,
                brakeTorqueToMaxMotorBrakingTorque,
                string.Empty,
                brakeTorqueToMaxMotorBrakingTorqueLimit,
                null,
                brakeTorqueToMaxMotorBrakingTorqueTooltip,
                _isPending,
                true);

            // The label here is fixed, unlike the motor safety factor row. Value and tooltip stay
            // empty for invalid data.
            var brakeTorqueToMaxLoadBrakingTorqueSuitabilityDetail = new SuitabilityDetailModel(
                "ID_BrakeTorque_DividedBy_MaxStaticLoadTorque",
                brakeTorqueToMaxLoadBrakingTorque,
                string.Empty,
                brakeTorqueToMaxLoadBrakingTorqueLimit,
                null,
                brakeTorqueToMaxLoadBrakingTorqueTooltip,
                _isPending,
                true);

            // Tuple order is gravitational, motor factor, load factor, matching the names in the
            // return type.
            return (torqueGravitational, brakeTorqueToMaxMotorBrakingTorqueSuitabilityDetail, brakeTorqueToMaxLoadBrakingTorqueSuitabilityDetail);
        }

        /// <summary>
        /// Looks up brake dimensioning data only when operational data is available. Otherwise it
        /// passes null together with isMotorDataAvailable false, so the base builder receives both
        /// facts.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, bool withEmergencyCheck, string criticalMoveText)
        {
            bool isMotorDataAvailable = _getMotorDetailsResult?.IsOperationalDataAvailable ?? false;
            MechanicalBrakeDimensioningData dimensioningData = null;
            if (isMotorDataAvailable)
            {
                // The null-conditional operator covers a missing CompleteDimensioningData. The
                // result itself is known to be non-null inside this branch.
                dimensioningData = _getMotorDetailsResult.CompleteDimensioningData?.MechanicalBrakeDimensioningData;
            }

            return GetMechanicalBrakingDetailsData(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText);
        }

        /// <summary>
        /// Forwards everything to the base implementation, adding false as the final argument.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable, bool withEmergencyCheck, string criticalMoveText)
        {
            return GetMechanicalBrakingDetailsDataInternal(showWithoutMechanics, showDetails, dimensioningData, isMotorDataAvailable, withEmergencyCheck, criticalMoveText, false);
        }

        /// <summary>
        /// Gathers brake catalog data, braking details and the servo flag, all only when
        /// operational data is available, and passes them to the base builder.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails)
        {
            bool isMotorDataAvailable = _getMotorDetailsResult?.IsOperationalDataAvailable ?? false;
            MechanicalBrakeCatalogData catalogData = null;
            BrakingDetails brakingDetails = null;
            bool isServo = false;

            if (isMotorDataAvailable)
            {
                var dimensioningData = _getMotorDetailsResult?.CompleteDimensioningData?.MechanicalBrakeDimensioningData;

                catalogData = dimensioningData?.MechanicalBrakeCatalogData;
                brakingDetails = dimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
                // Comparing with == true turns a null result into false.
                isServo = _getMotorDetailsResult?.CatalogData.Type.IsTreatedAsServo() == true;
            }

            return GetMechanicalBrakeProductDetailsData(showDetails, catalogData, brakingDetails, isMotorDataAvailable, isServo);
        }

        /// <summary>
        /// Returns the thermal load point and the maximum torque point as torque and speed pairs.
        /// The thermal point's Y is torque and X is speed. Empty NumericOutputValue objects remain
        /// when pending, failed or without an order number.
        /// </summary>
        public override IEnumerable<DetailModel> GetMotorOperationsPoints()
        {
            var loadPointDim = new NumericOutputValue();
            var loadPointSpeed = new NumericOutputValue();
            var maxTorqueDim = new NumericOutputValue();
            var maxTorqueSpeed = new NumericOutputValue();

            if (!_isPending && !_errorOccurred)
            {
                // The order number serves as the sign that a motor was selected before
                // dimensioning results are read.
                if (_getMotorDetailsResult?.OrderNumber != null)
                {
                    var dimensioningResults = _getMotorDetailsResult.DimensioningResults;
                    // A missing thermal load point passes null into the output values instead of
                    // throwing.
                    loadPointDim = new NumericOutputValue(dimensioningResults.ThermalLoadPoint?.Y, UnitGroupId.Torque);
                    loadPointSpeed = new NumericOutputValue(dimensioningResults.ThermalLoadPoint?.X, UnitGroupId.AngularVelocity);
                    maxTorqueDim = new NumericOutputValue(dimensioningResults.MaxLoadTorque, UnitGroupId.Torque);
                    maxTorqueSpeed = new NumericOutputValue(dimensioningResults.SpeedAtMaxTorque, UnitGroupId.AngularVelocity);
                }
            }

            // Both rows are always returned, with empty values when no data was read.
            return new ObservableCollection<DetailModel>
            {
                new DetailModel("ID_ThermalRelevantTorque", loadPointDim, loadPointSpeed, _isPending, true),
                new DetailModel("ID_MaximumTorque", maxTorqueDim, maxTorqueSpeed, _isPending, true),
            };
        }

        /// <summary>
        /// Returns the required output frequency as a single row, left empty unless not pending,
        /// free of errors, an order number exists and a frequency was computed.
        /// </summary>
        public override DetailModel GetOperatingFrequency()
        {
            var fOut = new NumericOutputValue();
            if (!_isPending && !_errorOccurred)
            {
                if (_getMotorDetailsResult?.OrderNumber != null)
                {
                    if (_getMotorDetailsResult.CompleteDimensioningData?.RequiredOutputFrequency != null)
                    {
                        fOut = new NumericOutputValue(_getMotorDetailsResult.CompleteDimensioningData.RequiredOutputFrequency, UnitGroupId.ElectricalFrequency);
                    }
                }
            }

            return new DetailModel("ID_MaximumOperatingFrequency", fOut, _isPending);
        }

        /// <summary>
        /// Same guarded pattern as the operating frequency. The factor is dimensionless, so no unit
        /// group applies.
        /// </summary>
        public override DetailModel GetFieldWeakeningFactor()
        {
            var fieldWeakeningFactor = new NumericOutputValue();
            if (!_isPending && !_errorOccurred)
            {
                if (_getMotorDetailsResult?.OrderNumber != null)
                {
                    if (_getMotorDetailsResult.CompleteDimensioningData?.FieldWeakeningFactor != null)
                    {
                        fieldWeakeningFactor = new NumericOutputValue(_getMotorDetailsResult.CompleteDimensioningData.FieldWeakeningFactor, UnitGroupId.None);
                    }
                }
            }

            return new DetailModel("ID_FieldWeakeningFactor", fieldWeakeningFactor, _isPending);
        }

        /// <summary>
        /// Forwards the dimensioning data and configuration changes, either of which may be null,
        /// to the base inertia builder.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetInertiaData()
        {
            return GetInertiaData(_getMotorDetailsResult?.CompleteDimensioningData, _getMotorDetailsResult?.ConfigurationChanges);
        }

        /// <summary>
        /// Integrated motor rows come from the helper, which receives null when no integrated
        /// components exist.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData()
        {
            return Helper.GetIntegratedMotorDataModels(_getMotorDetailsResult?.IntegratedComponentsData?.MotorData);
        }

        /// <summary>
        /// Same as the integrated motor data, for the integrated converter.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData()
        {
            return Helper.GetIntegratedConverterDataModels(_getMotorDetailsResult?.IntegratedComponentsData?.ConverterData);
        }

        /// <summary>
        /// Each of the three catalog helpers repeats the MainsMotorAtConverter test, so their rows
        /// appear only for that type even though AddCatalogDataDetails calls them unconditionally.
        /// </summary>
        private void AddCatalogDataDetailEnergyEfficiencyClass(ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, bool showDetails, string energyEfficiency, string energyEfficiencyLimit, ImageSource iconPath4EnergyEfficiency, bool showEnergyEfficiency)
        {
            if (_getMotorDetailsResult.CatalogData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
            {
                // There is no unit for an efficiency class, so an empty unit string is passed.
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "ID_EnergyEfficiencyClass",
                    energyEfficiency,
                    energyEfficiencyLimit,
                    string.Empty,
                    iconPath4EnergyEfficiency,
                    _isPending,
                    showDetails: showDetails || showEnergyEfficiency));
            }
        }

        /// <summary>
        /// Adds the frequency row only for mains motors at a converter, with the unit returned by
        /// the paired conversion.
        /// </summary>
        private void AddCatalogDataDetailMotorFrequency(ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, bool showDetails, string motorFrequency, string motorFrequencyLimit, string motorFrequencyUnit, ImageSource iconPath4MotorFrequency, bool showMotorFrequency)
        {
            if (_getMotorDetailsResult.CatalogData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
            {
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                    "ID_Motor_Frequency",
                    motorFrequency,
                    motorFrequencyLimit,
                    motorFrequencyUnit,
                    iconPath4MotorFrequency,
                    _isPending,
                    showDetails: showDetails || showMotorFrequency));
            }
        }

        /// <summary>
        /// Adds the optimized-for row under the same type condition.
        /// </summary>
        private void AddCatalogDataDetailOptimizedFor(ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel, bool showDetails, string optimizedFor, string optimizedForLimit, ImageSource iconPath4OptimizedFor, bool showOptimizedFor)
        {
            if (_getMotorDetailsResult.CatalogData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
            {
                // The unit is null because optimized-for is a text, not a quantity.
                suitabilityDetailModel.Add(new SuitabilityDetailModel(
                   "ID_OptimizedFor",
                   optimizedFor,
                   optimizedForLimit,
                   null,
                   iconPath4OptimizedFor,
                   _isPending,
                   showDetails: showDetails || showOptimizedFor));
            }
        }

        /// <summary>
        /// The value is the requested optimization target and the limit is the catalog's target,
        /// both translated from text IDs. A missing specification or catalog entry hands a null ID
        /// to the translation. The row opens only on Error.
        /// </summary>
        internal ImageSource SetOptimizedFor(MotorDimensioningStatus dimensioningStatus, out string optimizedFor, out string optimizedForLimit, out bool showOptimizedFor)
        {
            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.DimensioningSpecs.Ok_OptimizedFor);
            optimizedFor = _globalization.GetTranslatedText(_dimensioningSpecifications?.OptimizedFor?.GetTextId());
            optimizedForLimit = _globalization.GetTranslatedText(_getMotorDetailsResult?.CatalogData?.OptimizedFor?.GetTextId());
            showOptimizedFor = dimensioningStatus.DimensioningSpecs.Ok_OptimizedFor == ValidationResult.Error;
            return iconPath;
        }

        /// <summary>
        /// Converts the catalog frequency and the selected frequency together into one unit,
        /// assigning the first to the value and the second to the limit. A missing selection is
        /// converted as 0 through GetValueOrDefault. Requires non-null dimensioning specifications,
        /// because PoleSpeedFrequency is read without a null check.
        /// </summary>
        internal ImageSource SetMotorFrequency(CatalogData catalogData, MotorDimensioningStatus dimensioningStatus, out string motorFrequency, out string motorFrequencyLimit, out string motorFrequencyUnit, out bool showMotorFrequency)
        {
            int? frequencySelectionValue = _dimensioningSpecifications.PoleSpeedFrequency?.GetMotorFrequencySelection();
            (motorFrequency, motorFrequencyLimit, motorFrequencyUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(catalogData.MotorFrequency, new SZDouble((double)frequencySelectionValue.GetValueOrDefault()), UnitGroupId.ElectricalFrequency);
            // The icon follows the frequency status of the dimensioning specifications, regardless
            // of the strings.
            var iconPathMotorFrequency = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.DimensioningSpecs.Ok_Frequency);

            // When the frequency selection equals 6050, the translated ID_60P50 text replaces the
            // converted number in motorFrequency.
            if (frequencySelectionValue == 6050)
            {
                motorFrequency = _globalization.GetTranslatedText("ID_60P50");
            }

            // When the catalog frequency equals 6050 within the comparison tolerance, the same
            // translated text replaces motorFrequencyLimit.
            if (Compare.Double.IsEqual(catalogData.MotorFrequency.Value, 6050))
            {
                motorFrequencyLimit = _globalization.GetTranslatedText("ID_60P50");
            }

            // The frequency row opens only on Error.
            showMotorFrequency = dimensioningStatus.DimensioningSpecs.Ok_Frequency == ValidationResult.Error;
            return iconPathMotorFrequency;
        }

        /// <summary>
        /// The limit is the short text of the requested efficiency class. The value lists the
        /// catalog's EU, US and China classes, formatted for the relevant class systems. Unlike the
        /// other checks, the row opens for every status except Irrelevant and Unknown, so Ok and
        /// Error both give true.
        /// </summary>
        internal ImageSource SetIconPath4EnergyEfficiency(MotorDimensioningStatus dimensioningStatus, out string energyEfficiency, out string energyEfficiencyLimit, out bool showEnergyEfficiency)
        {
            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(dimensioningStatus.DimensioningSpecs.Ok_EfficiencyClass);
            energyEfficiencyLimit = _globalization.GetTranslatedText(_dimensioningSpecifications?.EfficiencyClass?.GetShortTextId());
            energyEfficiency = _dimensioningSpecifications?.EfficiencyClass?.GetShortTextForRelevantClassSystems(
                _getMotorDetailsResult.CatalogData.EfficiencyClassEu,
                _getMotorDetailsResult.CatalogData.EfficiencyClassUs,
                _getMotorDetailsResult.CatalogData.EfficiencyClassChina,
                _globalization);
            // The pattern matches any status other than those two.
            showEnergyEfficiency = dimensioningStatus.DimensioningSpecs.Ok_EfficiencyClass is not ValidationResult.Irrelevant and not ValidationResult.Unknown;
            return iconPath;
        }

        /// <summary>
        /// Fills the without-VPM strings through the braking-aware helper, discarding its
        /// ValidationResult. The row is shown only when the dimensioning results say VPM is
        /// allowed, and a null value counts as false. The limit is the adjusted maximum speed
        /// without VPM.
        /// </summary>
        internal ImageSource SetMaxLoadSpeedWithoutVpm(double? maxLoadSpeed, MotorDimensioningStatus dimensioningStatus, ElectricalBrakingChecksResult electricalBrakingChecksResult, out bool showMaxLoadSpeedWithoutVpm, [NotNull] ref string maxLoadSpeedWithoutVpm, ref string maxLoadSpeedWithoutVpmLimit, ref string maxLoadSpeedWithoutVpmUnit)
        {
            // The value string must be non-null on entry. The caller passes the empty default from
            // SuitabilityVars.
            if (maxLoadSpeedWithoutVpm == null)
            {
                throw new System.ArgumentNullException(nameof(maxLoadSpeedWithoutVpm));
            }

            // Read without null checks, so CompleteDimensioningData and its DimensioningResults
            // must exist whenever this runs.
            var isVpmAllowed = _getMotorDetailsResult.CompleteDimensioningData.DimensioningResults.IsVpmAllowed;
            (maxLoadSpeedWithoutVpm, maxLoadSpeedWithoutVpmLimit, maxLoadSpeedWithoutVpmUnit, _) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                maxLoadSpeed,
                dimensioningStatus.LoadMotor.Ok_Mot_WorkSpeed_Max,
                electricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                electricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                _getMotorDetailsResult.AdjustedData?.MaxSpeedWithoutVpm?.Value,
                UnitGroupId.AngularVelocity);

            // A nullable bool compared with true gives false for both null and false.
            showMaxLoadSpeedWithoutVpm = isVpmAllowed == true;
            return null;
        }

        /// <summary>
        /// Passes the motor's maximum speed and status next to the braking load point speed and its
        /// status, with the adjusted maximum speed with VPM as limit. The helper's ValidationResult
        /// then becomes the icon and the show flag.
        /// </summary>
        internal ImageSource SetMaxLoadSpeed(RotaryMotorDimensioningResults dimensioningResults, MotorDimensioningStatus dimensioningStatus, ElectricalBrakingChecksResult electricalBrakingChecksResult, out string maxLoadSpeed, out string maxLoadSpeedLimit, out string maxLoadSpeedUnit, out bool showMaxLoadSpeed)
        {
            var result = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                dimensioningResults?.MaxLoadSpeed,
                dimensioningStatus.LoadMotor.Ok_Mot_WorkSpeed_Max,
                electricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                electricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                _getMotorDetailsResult?.AdjustedData?.MaxSpeedWithVpm.Value,
                UnitGroupId.AngularVelocity);
            maxLoadSpeed = result.Item1;
            maxLoadSpeedLimit = result.Item2;
            maxLoadSpeedUnit = result.Item3;
            var valueResult = result.Item4;

            // The icon follows the combined result of motor and braking checks, not either status
            // alone.
            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(valueResult);
            showMaxLoadSpeed = valueResult == ValidationResult.Error;

            return iconPath;
        }

        /// <summary>
        /// Same pattern for torque: the braking load point's Y is the torque, and the catalog
        /// maximum mechanical torque is the limit.
        /// </summary>
        internal ImageSource SetMaxLoadTorque(RotaryMotorDimensioningResults dimensioningResults, MotorDimensioningStatus dimensioningStatus, ElectricalBrakingChecksResult electricalBrakingChecksResult, CatalogData catalogData, out string maxLoadTorque, out string maxLoadTorqueLimit, out string maxLoadTorqueUnit, out bool showMaxLoadTorque)
        {
            var result = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                dimensioningResults?.MaxLoadTorque,
                dimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
                electricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                electricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                catalogData?.MaxMechanicalTorque?.Value,
                UnitGroupId.Torque);
            maxLoadTorque = result.Item1;
            maxLoadTorqueLimit = result.Item2;
            maxLoadTorqueUnit = result.Item3;
            var valueResult = result.Item4;

            var iconPath = new ImageProvider(_globalization).GetDimensioningIcon4Result(valueResult);
            // The torque row opens only when the combined result is Error.
            showMaxLoadTorque = valueResult == ValidationResult.Error;

            return iconPath;
        }

        /// <summary>
        /// The limit is a fixed 100 in the relative change unit group, so for example a utilization
        /// of 85 is shown against a limit of 100. The electrical braking utilization and its
        /// torque-at-speed status are weighed against the motor values.
        /// </summary>
        internal ImageSource SetMaxUtilization(RotaryMotorDimensioningResults dimensioningResults, MotorDimensioningStatus dimensioningStatus, ElectricalBrakingChecksResult electricalBrakingChecksResult, out string maxUtilization, out string maxUtilizationLimit, out string maxUtilizationUnit)
        {
            var result = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
                dimensioningResults?.UtilizationOfMaxPossibleTorque,
                dimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
                electricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                electricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed,
                100d,
                UnitGroupId.RelativeChange);
            maxUtilization = result.Item1;
            maxUtilizationLimit = result.Item2;
            maxUtilizationUnit = result.Item3;
            var valueResult = result.Item4;

            // No show flag is produced, because the caller always builds this row open.
            return new ImageProvider(_globalization).GetDimensioningIcon4Result(valueResult);
        }

        /// <summary>
        /// Without a value, the ref strings keep what the caller passed, which are the
        /// SuitabilityVars placeholders. The icon and the show flag always follow the given status,
        /// even when no value exists.
        /// </summary>
        internal ImageSource SetSpeedUtilization(ValidationResult speedUtilizationStatus, double? speedUtilizationValue, ref string speedUtilization, ref string speedUtilizationLimit, ref string speedUtilizationUnit, ref bool showSpeedUtilization)
        {
            if (speedUtilizationValue.HasValue)
            {
                // 100 is the full-utilization reference, converted together with the value so both
                // share the returned unit.
                var fullSpeedUtilization = new SZDouble(100d);
                (speedUtilization, speedUtilizationLimit, speedUtilizationUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(speedUtilizationValue.Value), fullSpeedUtilization, UnitGroupId.RelativeChange);
            }

            ImageSource iconPath4SpeedUtilization = new ImageProvider(_globalization).GetDimensioningIcon4Result(speedUtilizationStatus);
            // The speed utilization row opens only when the status is Error.
            showSpeedUtilization = speedUtilizationStatus == ValidationResult.Error;
            return iconPath4SpeedUtilization;
        }

        /// <summary>
        /// Picks the minimum and maximum mains voltage status and the thermal utilization status
        /// and value, then delegates to DetailsFactoryHelper. The tuple holds the icon, the voltage
        /// ValidationResult, and the thermal value, limit and unit.
        /// </summary>
        internal (ImageSource, ValidationResult, string, string, string) SetTerminalVoltageValidationResult(MotorDimensioningStatus dimensioningStatus, RotaryMotorDimensioningResults dimensioningResults, string thermalUtilization, string thermalUtilizationLimit, string thermalUtilizationUnit)
        {
            return DetailsFactoryHelper.SetTerminalVoltageValidationResult(dimensioningStatus.Mains.Ok_Voltage_Min, dimensioningStatus.Mains.Ok_Voltage_Max, dimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization, dimensioningResults.ThermalUtilization, thermalUtilization, thermalUtilizationLimit, thermalUtilizationUnit, _globalization, UnitGlobalization);
        }

        /// <summary>
        /// Sets the title for Gantry or MainSub. Other types leave the incoming title unchanged.
        /// Matching motor sides give the Unknown icon and a hidden warning, and differing sides
        /// give the Ok icon and a visible warning.
        /// </summary>
        private void HandleLoadDistributionType(LoadDistributionType loadDistributionType, bool loadDistributionMotorSidesMatch, ref string loadDistributionMotorOrderNumberWarningTitle, ref ImageSource iconPath4LoadDistributionMotorOrderNumberWarning, ref bool showLoadDistributionMotorOrderNumberWarning)
        {
            if (loadDistributionType == LoadDistributionType.Gantry)
            {
                loadDistributionMotorOrderNumberWarningTitle = "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title";
            }

            if (loadDistributionType == LoadDistributionType.MainSub)
            {
                loadDistributionMotorOrderNumberWarningTitle = "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Title";
            }

            iconPath4LoadDistributionMotorOrderNumberWarning = new ImageProvider(_globalization).GetDimensioningIcon4Result(loadDistributionMotorSidesMatch ? ValidationResult.Unknown : ValidationResult.Ok);
            showLoadDistributionMotorOrderNumberWarning = !loadDistributionMotorSidesMatch;
        }

        /// <summary>
        /// Public fields rather than properties, so they can be passed as ref and out arguments to
        /// the Set* helpers. The defaults are what a row shows when population is skipped: empty
        /// value and limit, the not-available unit ID where a unit applies, false show flags, and
        /// icons that stay null until PrepareSuitabilityVariables sets them.
        /// </summary>
        private class SuitabilityVars
        {
            public string ThermalUtilization = string.Empty;
            public string ThermalUtilizationLimit = string.Empty;
            /// <summary>
            /// The unit placeholder is a text ID, used as the row's unit whenever no conversion
            /// replaced it.
            /// </summary>
            public string ThermalUtilizationUnit = "ID_NotAvailable";
            public ImageSource IconPath4ThermalUtilization;

            public string SpeedUtilization = string.Empty;
            public string SpeedUtilizationLimit = string.Empty;
            public string SpeedUtilizationUnit = "ID_NotAvailable";
            public bool ShowSpeedUtilization;
            public ImageSource IconPath4SpeedUtilization;

            public string MaxUtilization = string.Empty;
            public string MaxUtilizationLimit = string.Empty;
            public string MaxUtilizationUnit = "ID_NotAvailable";
            public ImageSource IconPath4MaxUtilization;

            public string MaxLoadTorque = string.Empty;
            public string MaxLoadTorqueLimit = string.Empty;
            public string MaxLoadTorqueUnit = "ID_NotAvailable";
            public bool ShowMaxLoadTorque;
            public ImageSource IconPath4MaxLoadTorque;

            public string MaxLoadSpeed = string.Empty;
            public string MaxLoadSpeedLimit = string.Empty;
            public string MaxLoadSpeedUnit = "ID_NotAvailable";
            public bool ShowMaxLoadSpeed;
            public ImageSource IconPath4MaxLoadSpeed;

            /// <summary>
            /// Null by default so the ?? operator in PopulateSuitabilityVariables can fall back to
            /// the configuration tooltip.
            /// </summary>
            public string MaxLoadSpeedInfoText;
            /// <summary>
            /// True when configuration changed the maximum speed, and passed to the maximum speed
            /// row alongside the info text.
            /// </summary>
            public bool IsMaxSpeedChanged;

            public string MaxLoadSpeedWithoutVpm = string.Empty;
            public string MaxLoadSpeedWithoutVpmLimit = string.Empty;
            public string MaxLoadSpeedWithoutVpmUnit = "ID_NotAvailable";
            public bool ShowMaxLoadSpeedWithoutVpm;
            public ImageSource IconPath4MaxLoadSpeedWithoutVpm;

            /// <summary>
            /// Empty until PopulateSuitabilityVariables stores a text ID, so an unpopulated
            /// terminal voltage row has no title.
            /// </summary>
            public string TerminalVoltageLabel = string.Empty;
            public string TerminalVoltage = string.Empty;
            /// <summary>
            /// Holds the hyphen-joined minimum-maximum text instead of a single limit value.
            /// </summary>
            public string TerminalVoltageLimitRange = string.Empty;
            public string TerminalVoltageUnit = "ID_NotAvailable";
            public bool ShowTerminalVoltageRange;
            public ImageSource IconPath4TerminalVoltage;

            public string DcLinkVoltage = string.Empty;
            public string DcLinkVoltageLimit = string.Empty;
            public string DcLinkVoltageUnit = "ID_NotAvailable";
            public bool ShowDcLinkVoltage;
            public ImageSource IconPath4DcLinkVoltage;

            public string InstallationAltitude = string.Empty;
            public string InstallationAltitudeLimit = string.Empty;
            public string InstallationAltitudeUnit = "ID_NotAvailable";
            public bool ShowInstallationAltitude;
            public ImageSource IconPath4InstallationAltitude;

            public string AmbientTemperature = string.Empty;
            public string AmbientTemperatureLimit = string.Empty;
            public string AmbientTemperatureUnit = "ID_NotAvailable";
            public bool ShowAmbientTemperature;
            public ImageSource IconPath4AmbientTemperature;

            /// <summary>
            /// Efficiency carries no unit field, because its value and limit are class texts.
            /// </summary>
            public string EnergyEfficiency = string.Empty;
            public string EnergyEfficiencyLimit = string.Empty;
            public bool ShowEnergyEfficiency;
            public ImageSource IconPath4EnergyEfficiency;

            public string MotorFrequency = string.Empty;
            public string MotorFrequencyLimit = string.Empty;
            public string MotorFrequencyUnit = "ID_NotAvailable";
            public bool ShowMotorFrequency;
            public ImageSource IconPath4MotorFrequency;

            /// <summary>
            /// Optimized-for likewise has no unit, and the row passes a null unit.
            /// </summary>
            public string OptimizedFor = string.Empty;
            public string OptimizedForLimit = string.Empty;
            public bool ShowOptimizedFor;
            public ImageSource IconPath4OptimizedFor;

            public string Combination = string.Empty;
            public string CombinationLimit = string.Empty;
            public string CombinationUnit = string.Empty;
            public bool ShowCombination;
            public ImageSource IconPath4Combination;

            public string DimensioningSpecs = string.Empty;
            public string DimensioningSpecsLimit = string.Empty;
            public string DimensioningSpecsUnit = string.Empty;
            public bool ShowDimensioningSpecs;
            public ImageSource IconPath4DimensioningSpecs;

            /// <summary>
            /// Status-only checks keep just an error flag and an icon, because their rows show no
            /// values.
            /// </summary>
            public bool PortfolioSettingsHasError;
            public ImageSource IconPath4PortfolioSelection;

            public bool SafetyChecksHaveError;
            public ImageSource IconPath4SafetyChecks;

            public bool OperatingConditionsHasError;
            public ImageSource IconPath4OperatingConditions;

            public bool SelectedFreqConvHasError;
            public ImageSource IconPath4SelectedFreqConv;

            public bool ShowCurrentComputable;
            public ImageSource IconPath4CurrentComputable;

            /// <summary>
            /// Empty unless the load distribution type is Gantry or MainSub.
            /// </summary>
            public string LoadDistributionMotorOrderNumberWarningTitle = string.Empty;
            public bool ShowLoadDistributionMotorOrderNumberWarning;
            public ImageSource IconPath4LoadDistributionMotorOrderNumberWarning;
        }
    }
}

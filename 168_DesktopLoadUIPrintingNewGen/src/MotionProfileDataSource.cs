/*
 * Turns one axis's motion profile into the pieces a printed report needs. These are translated
 * table labels, a small overview table of peak values, the per-movement table, chart entries, an
 * emergency-stop braking table and a braking ramp image. The constructor stores the axis, profile
 * and helper, then builds the chart cache once, so chart lookups only read that cached dictionary.
 * The overview and braking tables ask the helper for the calculated profile on every call. They
 * return null when the profile, its stored units or the needed results are absent. The label and
 * braking-table builders catch any exception, log it and return null instead of throwing.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Cyravex.Plugin;
using Desktop.Load.PlugIn.Types;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Desktop.Load.UI.PrintingNewGen
{
    /// <summary>
    /// Both model-type flags below read the type assigned to `_motionProfile`. The overview table
    /// instead reads the model type of the calculated profile returned by the helper.
    /// </summary>
    public class MotionProfileDataSource : BaseDataSource, IMotionProfileDataSource
    {
        /// <summary>
        /// False when no motion profile was supplied, so a null profile is treated as neither
        /// linear driven nor rotary.
        /// </summary>
        public bool IsLinearDrivenMotionProfile => _motionProfile != null && _motionProfile.GetAssignedModelType() == ModelType.LinearDrivenModel;
        /// <summary>
        /// False when no motion profile was supplied; the braking table then takes its non-rotary
        /// branches.
        /// </summary>
        public bool IsRotaryMotionProfile => _motionProfile != null && _motionProfile.GetAssignedModelType() == ModelType.RotaryModel;

        #region Constructors

        /// <summary>
        /// The axis and profile are only read. The helper supplies calculated movements, table
        /// rows, charts and direction texts.
        /// </summary>
        public MotionProfileDataSource(IReadOnlyAxis axis, IReadOnlyMotionProfile motionProfile, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, IMotionProfileDataSourceHelper motionProfileDataSourceHelper, ISizerLogging sizerLogging)
            : base(formatHelper, statusCalculationService, sizerLogging)
        {
            _axis = axis;
            _motionProfile = motionProfile;
            _motionProfileDataSourceHelper = motionProfileDataSourceHelper;
            // GetAllChartData reads `_motionProfile` and `_motionProfileDataSourceHelper`, so this
            // call must stay after both assignments or it would always see nulls and return no
            // charts.
            _chartStore = GetAllChartData();
        }
        #endregion

        /// <summary>
        /// Each header text is resolved through the format helper's translation lookup. If any
        /// lookup throws, the exception is logged and the caller receives null instead of a partly
        /// filled label set.
        /// </summary>
        public AdditionalLabelsData GetTableLabels()
        {
            try
            {
                // Create label
                var tableLabels = new AdditionalLabelsData
                {
                    LoadData = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_Header"),
                    Symbol = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_TableHeader_Symbol"),
                    Description = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_TableHeader_Description"),
                    Unit = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_TableHeader_Unit"),
                    Movement_Section = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_TableHeader_Movement"),
                    BreakingRequirements = FormatHelper.GetTranslatedText("ID_BrakingRequirements"),
                    EmergencyStopByFreqConvHeader = FormatHelper.GetTranslatedText("ID_EmergencyStopByFreqConvText"),
                    EmergencyStop = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Header_EmergencyStop"),
                };

                return tableLabels;
            }
            catch (Exception ex)
            {
                SizerLogging.GetLogger(nameof(MotionProfileDataSource)).Error(ex, "Exception occurred in printing");
                return null;
            }
        }
        /// <summary>
        /// Only the group name and device heading are added to the base labels, and only when the
        /// base returned an object. A null from the base passes through unchanged.
        /// </summary>
        public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
        {
            GeneralLabelsData labelsdata = base.GetGeneralLabels(accessor);
            if (labelsdata != null)
            {
                labelsdata.GroupName = GetGroupName(accessor);
                labelsdata.DeviceNameText = FormatHelper.GetTranslatedText("ID_MotionProfile_Header");
            }
            return labelsdata;
        }
        /// <summary>
        /// Walks up the device's group hierarchy to find the group name printed in the header.
        /// </summary>
        private string GetGroupName(IReadOnlyAccessor accessor)
        {
            //Select the correct GroupName depending on LoadDistribution
            if (_axis.GetLoadDistributionSettings().IsGantry() || _axis.GetLoadDistributionSettings().IsMainSub())
            {
                // With gantry or main/sub load distribution the name comes from two parents above
                // the device's group, otherwise from one. Any missing link, or an accessor that is
                // not a device, yields an empty string rather than null.
                return (accessor as IReadOnlyDevice)?.GetGroup()?.GetParent()?.GetParent()?.GetName() ?? string.Empty;
            }

            return (accessor as IReadOnlyDevice)?.GetGroup()?.GetParent()?.GetName() ?? string.Empty;
        }
        /// <summary>
        /// Builds the overview table of maximum velocity, maximum acceleration, optional maximum
        /// jerk and cycle time from the calculated profile. Each row is keyed by its translated
        /// symbol.
        /// </summary>
        public TableData GetMotionProfileDataForOverview()
        {
            if (_motionProfile == null)
            {
                return null;
            }
            CalculateMotionProfileResult calculatedMotionProfile = _motionProfileDataSourceHelper.GetCalculatedMotionProfile();
            // The boolean result of the restore is ignored; a failed restore is caught by the null
            // check on `units` that follows.
            _motionProfile.TryRestoreUnitsForMotionProfile(out MotionProfileTableUnits units);

            // A missing calculated profile, movement list or unit set makes the whole overview
            // null rather than a table with blank rows.
            if (calculatedMotionProfile?.Profile?.Movements is null || units is null)
            {
                return null;
            }

            // Any model type other than rotary, linear driven included, is formatted with linear
            // symbols and unit groups.
            bool isLinear = calculatedMotionProfile.Profile.ModelType != ModelType.RotaryModel;
            List<MotionProfileMovement> movements = calculatedMotionProfile.Profile.Movements;
            // `Dictionary.Add` throws if two rows produce the same translated symbol. This method
            // has no try/catch, so such an exception reaches the caller.
            Dictionary<string, string> dictionary = new();

            var maxVelocity = GetMaxVelocity(movements, units, isLinear);
            dictionary.Add(maxVelocity.Symbol, maxVelocity.Value);

            var maxAcceleration = GetMaxAcceleration(movements, units, isLinear);
            dictionary.Add(maxAcceleration.Symbol, maxAcceleration.Value);

            var jerk = GetMaxJerk(movements, units, isLinear);
            // The jerk row is left out entirely, not shown as "not available", when no movement
            // uses jerk-based rounding.
            if (jerk.HasValue)
            {
                dictionary.Add(jerk.Value.Symbol, jerk.Value.Value);
            }

            var cycleTime = GetCycleTime(movements, units);
            dictionary.Add(cycleTime.Symbol, cycleTime.Value);

            TableData tableData = new()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_MotionProfile_Print_Overview_Header"),
                DataDictionary = dictionary
            };

            return tableData;
        }

        /// <summary>
        /// Picks the movement with the largest absolute maximum velocity but prints that movement's
        /// signed value. For example, velocities 2, -5 and 3 give the row value -5 in the stored
        /// velocity unit. An empty list gives the translated "not available" text.
        /// </summary>
        internal (string Symbol, string Value) GetMaxVelocity(List<MotionProfileMovement> movements, MotionProfileTableUnits units, bool isLinear)
        {
            string symbolRoot = isLinear ? "ID_Velocity_v" : "ID_Angular_Velocity";
            string symbol = Helper.GetSymbol(FormatHelper.GetTranslatedText(symbolRoot), FormatHelper.GetTranslatedText("ID_Max_index"));
            MotionProfileMovement movement = null;
            // Starting at -1 lets the first movement win even when its absolute velocity is 0.
            double maxVelocity = -1;
            foreach (var item in movements)
            {
                // The comparison is strict, so when several movements share the largest magnitude
                // the earliest one is kept.
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(item.MaxVelocity.Value), maxVelocity))
                {
                    maxVelocity = Math.Abs(item.MaxVelocity.Value);
                    movement = item;
                }
            }
            if (movement != null)
            {
                var value = FormatHelper.FormatValueUnit(movement.MaxVelocity.Value, movement.MaxVelocity.Significance, isLinear
                                       ? UnitGroupId.Velocity
                                       : UnitGroupId.AngularVelocity, units.MaxVelocityUnit);
                return (symbol, value);
            }
            return (symbol, FormatHelper.GetTranslatedText("ID_NotAvailable"));
        }

        /// <summary>
        /// For each movement it takes either the deceleration magnitude or the acceleration
        /// magnitude as that movement's candidate. It keeps the overall largest candidate, then
        /// formats the signed original value with the matching unit.
        /// </summary>
        internal (string Symbol, string Value) GetMaxAcceleration(List<MotionProfileMovement> movements, MotionProfileTableUnits units, bool isLinear)
        {
            string symbolRoot = isLinear ? "ID_Acceleration_a" : "ID_Angular_Acceleration";
            string symbol = Helper.GetSymbol(FormatHelper.GetTranslatedText(symbolRoot), FormatHelper.GetTranslatedText("ID_Max_index"));
            MotionProfileMovement movement = null;
            double maxAcceleration = -1;
            // Records whether the current winner came from Acceleration or Deceleration, so the
            // right field and unit (AccelerationUnit or DecelerationUnit) are used when
            // formatting.
            bool isAcceleration = false;

            foreach (var item in movements)
            {
                // The deceleration is the candidate when its absolute value exceeds the movement's
                // acceleration value. For example, acceleration 2 and deceleration -3 give
                // candidate 3 from deceleration, while acceleration 4 and deceleration -3 fall to
                // the acceleration branch.
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(item.Deceleration.Value), item.Acceleration.Value))
                {
                    if (Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(item.Deceleration.Value), maxAcceleration))
                    {
                        maxAcceleration = Math.Abs(item.Deceleration.Value);
                        movement = item;
                        isAcceleration = false;
                    }
                }
                else if (Siemens.Sizer.Significance.Compare.Double.IsGreater(Math.Abs(item.Acceleration.Value), maxAcceleration))
                {
                    maxAcceleration = Math.Abs(item.Acceleration.Value);
                    movement = item;
                    isAcceleration = true;
                }
            }

            if (movement != null)
            {
                string value;
                if (isAcceleration)
                {
                    value = FormatHelper.FormatValueUnit(movement.Acceleration.Value, movement.Acceleration.Significance, isLinear
                                          ? UnitGroupId.Acceleration
                                          : UnitGroupId.AngularAcceleration, units.AccelerationUnit);
                }
                else
                {
                    // The deceleration is printed with its own sign and significance, in the
                    // deceleration unit stored with the profile.
                    value = FormatHelper.FormatValueUnit(movement.Deceleration.Value, movement.Deceleration.Significance, isLinear
                                          ? UnitGroupId.Acceleration
                                          : UnitGroupId.AngularAcceleration, units.DecelerationUnit);
                }

                return (symbol, value);
            }
            return (symbol, FormatHelper.GetTranslatedText("ID_NotAvailable"));
        }

        /// <summary>
        /// Returns null, meaning "omit the row", unless at least one movement uses jerk rounding.
        /// Once that holds, movements rounded by jerk and by time both compete for the largest
        /// jerk.
        /// </summary>
        internal (string Symbol, string Value)? GetMaxJerk(List<MotionProfileMovement> movements, MotionProfileTableUnits units, bool isLinear)
        {
            string symbolRoot = isLinear ? "ID_Jerk" : "ID_Angular_Jerk";
            string symbol = Helper.GetSymbol(FormatHelper.GetTranslatedText(symbolRoot), FormatHelper.GetTranslatedText("ID_Max_index"));

            if (!movements.Any(x => x.RoundingType == RoundingType.LinearByJerk))
            {
                return null;
            }

            MotionProfileMovement movement = null;
            double maxJerk = -1;
            // Jerk values are compared as stored, without `Math.Abs`, unlike velocity and
            // acceleration. For example, rounded-by-time and rounded-by-jerk jerks of 25 and 10
            // give 25.
            foreach (var item in movements.Where(x => x.RoundingType == RoundingType.LinearByJerk || x.RoundingType == RoundingType.LinearByTime))
            {
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(item.Jerk.Value, maxJerk))
                {
                    maxJerk = item.Jerk.Value;
                    movement = item;
                }
            }
            if (movement != null)
            {
                var value = FormatHelper.FormatValueUnit(movement.Jerk.Value, movement.Jerk.Significance, isLinear
                                      ? UnitGroupId.Jerk
                                      : UnitGroupId.AngularJerk, units.JerkUnit);
                return (symbol, value);
            }
            // Reached when no candidate jerk exceeded the -1 start value; the row is then omitted
            // as well.
            return null;
        }

        /// <summary>
        /// Reads the cycle time from the cumulated time of one chosen movement.
        /// </summary>
        internal (string Symbol, string Value) GetCycleTime(List<MotionProfileMovement> movements, MotionProfileTableUnits units)
        {
            string symbol = Helper.GetSymbol(FormatHelper.GetTranslatedText("ID_Time"), FormatHelper.GetTranslatedText("ID_Cycle"));
            // With more than one movement the second-to-last is used. For example, four movements
            // give index 2. A single movement is used as is, and an empty list gives null and so
            // "not available".
            var movement = movements.Count > 1 ? movements[movements.Count - 2] : movements.FirstOrDefault();

            // A NaN cumulated time also gives "not available" instead of a formatted NaN.
            if (movement != null && !double.IsNaN(movement.CumulatedTime.Value))
            {
                var value = FormatHelper.FormatValueUnit(movement.CumulatedTime.Value, movement.CumulatedTime.Significance, UnitGroupId.Time, units.CumulatedTimeUnit);
                return (symbol, value);
            }
            return (symbol, FormatHelper.GetTranslatedText("ID_NotAvailable"));
        }

        /// <summary>
        /// Load distribution counts as active for gantry, for main/sub, or when more than one motor
        /// shares the axis.
        /// </summary>
        private bool IsLoadDistributionActive(IReadOnlyAxis axis)
        {
            IReadOnlyLoadDistributionSettings loadDistributionSettings = axis.GetLoadDistributionSettings();
            return loadDistributionSettings.IsGantry() || loadDistributionSettings.IsMainSub() || loadDistributionSettings.GetNumberOfMotors() > 1;
        }

        /// <summary>
        /// The motor output chart is left out whenever load distribution is active. Otherwise it
        /// comes from the cache built in the constructor.
        /// </summary>
        public ChartData GetMotorOutputChart()
        {
            if (IsLoadDistributionActive(_axis))
            {
                return null;
            }
            return GetChartData("MotorOutput");
        }

        public List<MotionProfileTableData> GetMotionProfileTableData()
        {
            // Row building is left entirely to the helper; this only supplies the stored profile
            // and axis.
            return _motionProfileDataSourceHelper.GetMotionProfileTableData(_motionProfile, _axis);
        }
        /// <summary>
        /// Builds the emergency-stop-by-converter table. Each step that lacks data (braking ramp
        /// data, validation result, braking enabled, braking units) ends in null, so the table is
        /// printed only when all are present.
        /// </summary>
        public PrintableTable<ParameterRow> GetEmergencyStopByConverter()
        {
            ElectricalBrakingRampData motionProfileElectricalBrake = null;
            // When the profile is null the restore call is skipped and the variable stays null, so
            // the next check returns.
            _motionProfile?.TryRestoreElectricalBrakingRampData(out motionProfileElectricalBrake);
            if (motionProfileElectricalBrake is null)
            {
                return null;
            }
            // The computed braking figures (energy, braking effect, power and fallback values)
            // come from the load group's validation result, not from the profile.
            var validateResult = _axis.GetLoadAdapter().GetLoadGroup()?.GetValidateElectricalBrakeResult();
            if (validateResult is null)
            {
                return null;
            }
            if (!motionProfileElectricalBrake.ElectricalBrakingEnabled)
            {
                return null;
            }
            MotionProfileBrakingRequirementsUnits brakingRequirementsUnits = null;
            // The `!= true` test covers both a null profile (a null result) and a failed restore.
            if (_motionProfile?.TryRestoreBrakingRequirementsUnitsForMotionProfile(out brakingRequirementsUnits) != true)
            {
                return null;
            }
            if (brakingRequirementsUnits is null)
            {
                return null;
            }
            try
            {
                // Stays empty when no movement is selected, when a "movement" selection has no
                // key, or for any movement type not handled below.
                string selectedMovementText = string.Empty;
                var selectedMovementItem = motionProfileElectricalBrake.SelectedMovement;
                if (selectedMovementItem != null)
                {
                    switch (selectedMovementItem.Type)
                    {
                        case BrakeMovementType.CriticalMovement:
                            selectedMovementText = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Menu_CriticalMovement");
                            break;
                        case BrakeMovementType.Movement:
                            if (selectedMovementItem.MovementKey == null)
                            {
                                break;
                            }
                            // The selected movement is looked up by key in a freshly calculated
                            // profile. If nothing matches, the name lookup yields null and the row
                            // shows a null value.
                            var calculateMotionProfileMovement = _motionProfileDataSourceHelper.GetCalculatedMotionProfile()?.Profile?.Movements?.FirstOrDefault(x => x.Key.Equals(selectedMovementItem.MovementKey));
                            selectedMovementText = calculateMotionProfileMovement?.Name?.Value;

                            // An unnamed movement is labelled by inserting its position into the
                            // translated prefix template.
                            if (string.IsNullOrEmpty(selectedMovementText) && calculateMotionProfileMovement != null && calculateMotionProfileMovement.Position?.Value != null)
                            {
                                selectedMovementText = string.Format(FormatHelper.GetTranslatedText("ID_ElectricalBrake_Menu_With_Move_Prefix"), calculateMotionProfileMovement.Position.Value);
                            }
                            break;
                        case BrakeMovementType.SpecificValue:
                            selectedMovementText = FormatHelper.GetTranslatedText("ID_SpecificValue");
                            break;
                    }
                }

                // For each of these three values, an editable value entered on the braking data
                // takes precedence. Otherwise the validation result's value is used, which may be
                // null and is then printed blank.
                double? maximumDeceleration = motionProfileElectricalBrake.MaximumDeceleration.IsEditable ? motionProfileElectricalBrake.MaximumDeceleration.Value
                                                                                                          : validateResult.MaximumDeceleration?.Value;

                double? durationOfDeceleration = motionProfileElectricalBrake.DurationOfDeceleration.IsEditable ? motionProfileElectricalBrake.DurationOfDeceleration.Value
                                                                                                                 : validateResult.DurationOfDeceleration?.Value;

                double? distanceOfDeceleration = motionProfileElectricalBrake.DistanceOfDeceleration.IsEditable ? motionProfileElectricalBrake.DistanceOfDeceleration.Value
                                                                                                                : validateResult.DistanceOfDeceleration?.Value;

                bool isBackward;
                double maximumVelocity;
                double additionalMass;
                double additionalMomentOfInertia;
                double additionalForce;
                double additionalTorque;
                double additionalAngleOfInclination;
                // With the "specific value" selection the direction, velocity and additional loads
                // are the ones entered on the braking data. For any other selection, or none, they
                // come from the validation result.
                if (selectedMovementItem != null && selectedMovementItem.Type.Equals(BrakeMovementType.SpecificValue))
                {
                    isBackward = motionProfileElectricalBrake.IsBackward.Value;
                    maximumVelocity = motionProfileElectricalBrake.MaxVelocity.Value;
                    additionalMass = motionProfileElectricalBrake.AdditionalMass.Value;
                    additionalMomentOfInertia = motionProfileElectricalBrake.AdditionalMomentOfInertia.Value;
                    additionalForce = motionProfileElectricalBrake.AdditionalForce.Value;
                    additionalTorque = motionProfileElectricalBrake.AdditionalTorque.Value;
                    additionalAngleOfInclination = motionProfileElectricalBrake.AdditionalAngleOfInclination.Value;
                }
                else
                {
                    isBackward = validateResult.IsBackward.Value;
                    maximumVelocity = validateResult.LinearVelocity.Value;
                    additionalMass = validateResult.AdditionalMass.Value;
                    additionalMomentOfInertia = validateResult.AdditionalMomentOfInertia.Value;
                    additionalForce = validateResult.AdditionalForce.Value;
                    additionalTorque = validateResult.AdditionalTorque.Value;
                    additionalAngleOfInclination = validateResult.AdditionalAngleOfInclination.Value;
                }

                double kineticEnergy = validateResult.Energy;
                double torqueRequiredForBraking = validateResult.BrakingEffect;
                // The power is scaled down by 1000 before formatting, so a stored 2500 is
                // formatted as 2.5 in the power unit group.
                double peakPowerDissipated = validateResult.Power / 1000;

                string notAvailable = FormatHelper.GetTranslatedText("ID_NotAvailable");

                // Rows are appended in print order. Which rows appear depends on whether the
                // profile is rotary or linear driven.
                var table = new PrintableTable<ParameterRow>()
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_EmergencyStopByFreqConvText"),
                };

                // The movement selection row carries no symbol, only the translated name and
                // selection text.
                table.Rows.Add(new ParameterRow()
                {
                    Symbol = "",
                    Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_MovementSelection"),
                    Value = selectedMovementText,
                });

                // Rotary profiles use angular deceleration symbols and units; every other model,
                // including a missing profile, uses linear ones.
                if (IsRotaryMotionProfile)
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_MaximumAngularDeceleration"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_MaximumDeceleration"),
                        Value = GetValue(maximumDeceleration, UnitGroupId.AngularAcceleration, brakingRequirementsUnits.MaximumAngularDecelerationUnit),
                    });
                }
                else
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_MaximumDeceleration"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_MaximumDeceleration"),
                        Value = GetValue(maximumDeceleration, UnitGroupId.Acceleration, brakingRequirementsUnits.MaximumDecelerationUnit),
                    });
                }

                // Duration of deceleration uses the same time unit group for every model type.
                table.Rows.Add(new ParameterRow()
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_DurationOfDeceleration"),
                    Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_DurationOfDeceleration"),
                    Value = GetValue(durationOfDeceleration, UnitGroupId.Time, brakingRequirementsUnits.DurationOfDecelerationUnit),
                });

                // Rotary profiles report the deceleration distance as an angle; the others report
                // it as a length.
                if (IsRotaryMotionProfile)
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AngularDistanceOfDeceleration"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_DistanceOfDeceleration"),
                        Value = GetValue(distanceOfDeceleration, UnitGroupId.Angle, brakingRequirementsUnits.AngularDistanceOfDecelerationUnit),
                    });
                }
                else
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_DistanceOfDeceleration"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_DistanceOfDeceleration"),
                        Value = GetValue(distanceOfDeceleration, UnitGroupId.Length, brakingRequirementsUnits.DistanceOfDecelerationUnit),
                    });
                }

                // The direction row shows the helper's text for backward or forward, chosen from
                // the flag resolved above.
                table.Rows.Add(new ParameterRow()
                {
                    Symbol = "",
                    Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_Direction"),
                    Value = isBackward ? _motionProfileDataSourceHelper.FormatTypeText(DirectionType.Backward)
                                       : _motionProfileDataSourceHelper.FormatTypeText(DirectionType.Forward),
                });

                // Rotary profiles show only the angular maximum velocity. The additional mass,
                // inertia, force, torque and inclination rows below exist only for non-rotary
                // profiles.
                if (IsRotaryMotionProfile)
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_MaxAngularVelocity_Symbol"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_MaximumVelocity"),
                        Value = GetValue(maximumVelocity, UnitGroupId.AngularVelocity, brakingRequirementsUnits.MaximumAngularVelocityUnit),
                    });
                }
                else
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_MaxVelocity_Symbol"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_MaximumVelocity"),
                        Value = GetValue(maximumVelocity, UnitGroupId.Velocity, brakingRequirementsUnits.MaximumVelocityUnit),
                    });
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AdditionalMass"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_AdditionalMass"),
                        Value = GetValue(additionalMass, UnitGroupId.Mass, brakingRequirementsUnits.AdditionalMassUnit),
                    });
                    // Linear driven profiles leave out the additional moment of inertia row; other
                    // non-rotary profiles include it.
                    if (!IsLinearDrivenMotionProfile)
                    {
                        table.Rows.Add(new ParameterRow()
                        {
                            Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AdditionalMomentOfInertia"),
                            Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_AdditionalMomentOfInertia"),
                            Value = GetValue(additionalMomentOfInertia, UnitGroupId.RotaryMomentOfInertia, brakingRequirementsUnits.AdditionalMomentOfInertiaUnit),
                        });
                    }
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AdditionalForce"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_AdditionalForce"),
                        Value = GetValue(additionalForce, UnitGroupId.Force, brakingRequirementsUnits.AdditionalForceUnit),
                    });
                    // Linear driven profiles likewise leave out the additional torque row.
                    if (!IsLinearDrivenMotionProfile)
                    {
                        table.Rows.Add(new ParameterRow()
                        {
                            Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AdditionalTorque"),
                            Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_AdditionalTorque"),
                            Value = GetValue(additionalTorque, UnitGroupId.Torque, brakingRequirementsUnits.AdditionalTorqueUnit),
                        });
                    }
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_AdditionalAngleOfInclination"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_AdditionalAngleOfInclination"),
                        Value = GetValue(additionalAngleOfInclination, UnitGroupId.Angle, brakingRequirementsUnits.AdditionalAngleOfInclinationUnit),
                    });
                }

                // The kinetic and potential energy row is shown for every model type.
                table.Rows.Add(new ParameterRow()
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_KineticAndPotentialEnergyDissipated"),
                    Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_KineticAndPotentialEnergyDissipated"),
                    Value = GetValue(kineticEnergy, UnitGroupId.Energy, brakingRequirementsUnits.KineticAndPotentialEnergyDissipatedUnit),
                });

                // The condition holds for every model except linear driven, which gets the same
                // braking-effect value formatted as a force instead of a torque.
                if (IsRotaryMotionProfile || !IsLinearDrivenMotionProfile)
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_TorqueRequiredForBraking"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_TorqueRequiredForBraking"),
                        Value = GetValue(torqueRequiredForBraking, UnitGroupId.Torque, brakingRequirementsUnits.TorqueRequiredForBrakingUnit),
                    });
                }
                else
                {
                    table.Rows.Add(new ParameterRow()
                    {
                        Symbol = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Symbol_ForceRequiredForBraking"),
                        Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_ForceRequiredForBraking"),
                        Value = GetValue(torqueRequiredForBraking, UnitGroupId.Force, brakingRequirementsUnits.ForceRequiredForBrakingUnit),
                    });
                }

                // The peak power row is formatted from the already scaled power value in the SI
                // power unit group.
                table.Rows.Add(new ParameterRow()
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_PeakPower_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_ElectricalBrake_Description_PeakPowerDissipated"),
                    Value = GetValue(peakPowerDissipated, UnitGroupId.PowerSI, brakingRequirementsUnits.PeakPowerDissipatedUnit),
                });

                return table;
            }
            catch (Exception ex)
            {
                SizerLogging.GetLogger(nameof(MotionProfileDataSource)).Error(ex, "Exception occurred in printing");
                return null;
            }
        }

        /// <summary>
        /// Null, zero and NaN all print as an empty cell, so a genuine zero is indistinguishable
        /// from a missing value. For example, 0 gives "" while 1.5 is formatted with a fixed
        /// significance of 3 in the given unit.
        /// </summary>
        private string GetValue(double? value, UnitGroupId unitGroup, UnitId maxValueUnit)
        {
            if (!value.HasValue || value.Value == 0 || double.IsNaN(value.Value))
            {
                return string.Empty;
            }
            return FormatHelper.FormatValueUnit(value.Value, 3, unitGroup, maxValueUnit);
        }

        /// <summary>
        /// Picks the ramp picture by model type: rotary, linear driven, or the general image for
        /// every other case, including a missing profile.
        /// </summary>
        public byte[] GetBrakingRampImage()
        {
            string imageId = "ID_electrical_braking_ramp";
            if (IsRotaryMotionProfile)
            {
                imageId = "ID_electrical_braking_ramp_rotary";
            }
            else if (IsLinearDrivenMotionProfile)
            {
                imageId = "ID_electrical_braking_ramp_linear";
            }

            byte[] res = null;
            // `Dispatcher.CurrentDispatcher` belongs to the calling thread, so this Invoke runs
            // the render synchronously on that same thread before `res` is returned.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                // The image is rendered to bytes at a resolution argument of 96.
                res = FormatHelper.RenderToByteArray(() => FormatHelper.GetImage(imageId), 96);
            });
            return res;
        }

        #region Private Members

        /// <summary>
        /// Observed axis.
        /// </summary>
        private readonly IReadOnlyAxis _axis;

        /// <summary>
        /// Observed motion profile.
        /// </summary>
        private readonly IReadOnlyMotionProfile _motionProfile;
        /// <summary>
        /// Supplies calculated profiles, table rows, chart data and direction texts; a null helper
        /// leaves the chart cache null.
        /// </summary>
        private readonly IMotionProfileDataSourceHelper _motionProfileDataSourceHelper;
        /// <summary>
        /// Built once in the constructor; null when the profile or helper was missing, and
        /// individual entries may be null.
        /// </summary>
        private readonly Dictionary<string, ChartData> _chartStore;
        #endregion

        /// <summary>
        /// Returns null when the cache is null, the key is unknown, or the stored entry was mapped
        /// to null.
        /// </summary>
        public ChartData GetChartData(string curveType)
        {
            return _chartStore?.GetValueOrDefault(curveType);
        }
        /// <summary>
        /// Converts the helper's keyed (header, chart) pairs into ChartData objects, keeping every
        /// key from the helper.
        /// </summary>
        private Dictionary<string, ChartData> GetAllChartData()
        {
            if (_motionProfile == null || _motionProfileDataSourceHelper == null)
            {
                return null;
            }
            var chartData = _motionProfileDataSourceHelper.GetAllChart(_motionProfile, _axis);
            // `ToDictionary` throws if the helper returns duplicate keys; since this runs in the
            // constructor, that would fail construction.
            return chartData.ToDictionary(
                x => x.Key,
                y =>
                {
                    // A null or zero-length chart payload is stored as a null entry rather than
                    // dropped, so the key exists but GetChartData returns null for it.
                    if (y.Value.Item2 is not null and not { Length: 0 })
                    {
                        return new ChartData()
                        {
                            HeaderText = y.Value.Item1,
                            Chart = y.Value.Item2,
                        };
                    }
                    return null;
                }
            );
        }
    }
}

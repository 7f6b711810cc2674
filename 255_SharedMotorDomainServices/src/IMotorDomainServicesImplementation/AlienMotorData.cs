/*
 * Presents one externally specified motor, described by product data and application requirements,
 * to the cable, converter dimensioning, line module combi and DC link consumers through the
 * interfaces it implements. The constructor inputs are read-only, while operating points,
 * currents, available values and the completeness flag are requested from the injected calculator
 * on first use and cached in private fields. Values for one motor are multiplied by CountOfMotors
 * wherever a group result is reported. Powers flow from CalculateBaseAndOverloadPower, which picks
 * a formula by technology and then scales by motor count; GetPowerCurveInternal wraps that result
 * only when the calculator reports complete motor data.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Threading;
using HydraForSizerApi;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.PowerCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using static Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// Equality and hashing use the six descriptive inputs but not Calculator, so two instances
    /// with different calculators but equal inputs compare equal and hash alike.
    /// </summary>
    public class AlienMotorData : EqualityComparerBase<AlienMotorData>, IMotorDataForPowerCables, IMotorData4ConverterDimensioning,
        IMotorDataForLineModuleCombi, IMotorData4DcLink, IMotorDataForMotorPrint
    {
        /// <summary>
        /// Series id reported by GetAlienMotorSeriesId when the order data flags the motor as
        /// Siemens.
        /// </summary>
        internal const int SeriesIdAlien_IsSiemens = 998;
        /// <summary>
        /// Series id reported by GetAlienMotorSeriesId for every other motor, including when the
        /// Siemens flag is null.
        /// </summary>
        internal const int SeriesIdAlien_NonSiemens = 999;

        /// <summary>
        /// Lazy caches filled on first access and never cleared; if Calculator is null they stay
        /// null and each getter asks again and again returns null.
        /// </summary>
        private AlienMotorOperatingPoints _operatingPoints;
        private AlienMotorCurrents _currents;
        private AlienMotorAvailableValues _availableValues;
        /// <summary>
        /// Nullable so that "not yet asked" (null) differs from a cached false; a null Calculator
        /// leaves it null, which IsMotorDataComplete reads as false.
        /// </summary>
        private bool? _isMotorDataComplete = null;

        /// <summary>
        /// Only stores its arguments; all calculation is deferred to the lazy getters, so building
        /// an instance costs nothing even when the data is incomplete.
        /// </summary>
        public AlienMotorData(bool motorSelected,
                              int countOfMotors,
                              ActiveFeatureInfo featureInfo,
                              AlienMotorProductData motorProductData,
                              AlienMotorApplicationRequirements applicationRequirements,
                              TechnologySpeedControlMode speedControlMode,
                              IAlienMotorResultsCalculator calculator)
        {
            MotorSelected = motorSelected;
            CountOfMotors = countOfMotors;
            FeatureInfo = featureInfo;
            MotorProductData = motorProductData;
            ApplicationRequirements = applicationRequirements;
            SpeedControlMode = speedControlMode;
            Calculator = calculator;
        }

        public bool MotorSelected { get; }
        public int CountOfMotors { get; }
        public ActiveFeatureInfo FeatureInfo { get; }
        public AlienMotorProductData MotorProductData { get; }
        public AlienMotorApplicationRequirements ApplicationRequirements { get; }
        public TechnologySpeedControlMode SpeedControlMode { get; }
        public IAlienMotorResultsCalculator Calculator { get; }

        #region private Methods

        /// <summary>
        /// Operating points depend on the requirements and on whether the output pulse frequency
        /// feature is active; both come from construction-time inputs, so the first result is
        /// reused.
        /// </summary>
        private AlienMotorOperatingPoints GetOperatingPoints()
        {
            if (_operatingPoints == null)
            {
                _operatingPoints = Calculator?.CalculateOperatingPoints(ApplicationRequirements, FeatureInfo.IsOutputPulseFrequencyFeatureActive());
            }

            return _operatingPoints;
        }

        /// <summary>
        /// Returns per-motor currents derived from the operating points, so operating points are
        /// always computed first; returns null without caching when no operating points exist.
        /// </summary>
        private AlienMotorCurrents GetCurrentsOfSingleMotor()
        {
            if (_currents == null)
            {
                var operatingPoints = GetOperatingPoints();
                if (operatingPoints == null) return null;

                _currents = Calculator?.CalculateCurrents(operatingPoints);
            }

            return _currents;
        }

        /// <summary>
        /// Returns currents aggregated for the selected motor count.
        /// For a single motor, it returns the same values as <see cref="GetCurrentsOfSingleMotor"/>.
        /// </summary>
        private AlienMotorCurrents GetCurrentsInGroup()
        {
            var currentsOfSingleMotor = GetCurrentsOfSingleMotor();
            return ApplyMotorCountToCurrents(currentsOfSingleMotor);
        }

        /// <summary>
        /// Multiplies each of the four currents by the motor count into a new object, e.g.
        /// RmsCurrent 10 with CountOfMotors 2 gives 20. A count of zero or a negative count falls
        /// into the early return and yields the single-motor currents unchanged.
        /// </summary>
        private AlienMotorCurrents ApplyMotorCountToCurrents(AlienMotorCurrents currentsOfSingleMotor)
        {
            if (currentsOfSingleMotor == null) return null;
            if (CountOfMotors <= 1) return currentsOfSingleMotor;

            return new AlienMotorCurrents(
                currentsOfSingleMotor.RmsCurrent * CountOfMotors,
                currentsOfSingleMotor.MaxCurrent * CountOfMotors,
                currentsOfSingleMotor.MaxRegenCurrent * CountOfMotors,
                currentsOfSingleMotor.StallCurrent * CountOfMotors);
        }

        /// <summary>
        /// Scales catalogue stall and rated currents by motor count, keeping the stall value's
        /// significant digits, e.g. stall 12 with 3 significant digits and two motors gives 24 with
        /// 3 digits. Each null input stays null. Unlike ApplyMotorCountToCurrents there is no
        /// guard, so a count of zero yields zeros.
        /// </summary>
        private (SZDouble? scaledStallCurrent, double? scaledRatedCurrent)? ApplyMotorCountToStallAndRatedCurrents(
            SZDouble? stallCurrent, double? ratedCurrent)
        {
            return new(
                stallCurrent is not { } sc
                    ? null
                    : new SZDouble(sc.Value * CountOfMotors, sc.SigDigits),
                ratedCurrent is not { } rc
                    ? null
                    : rc * CountOfMotors);
        }

        /// <summary>
        /// Cached like the operating points; the speed limit feature flag decides what the
        /// calculator computes.
        /// </summary>
        private AlienMotorAvailableValues GetAvailableValue()
        {
            if (_availableValues == null)
            {
                _availableValues = Calculator?.CalculateAvailableValues(FeatureInfo.IsSpeedLimitFeatureActive());
            }

            return _availableValues;
        }

        /// <summary>
        /// Every power result and the converter currents are gated on this flag, so a missing
        /// calculator or incomplete data suppresses them.
        /// </summary>
        private bool IsMotorDataComplete()
        {
            if (_isMotorDataComplete == null)
            {
                _isMotorDataComplete = Calculator?.IsMotorDataComplete(FeatureInfo);
            }

            return _isMotorDataComplete.GetValueOrDefault();
        }

        #endregion

        #region ICloneable implementation
        public IMotorDataForPowerCables Clone() => CloneInternal();
        IMotorData4Converter ICloneable<IMotorData4Converter>.Clone() => CloneInternal();
        IMotorData4ConverterDimensioning ICloneable<IMotorData4ConverterDimensioning>.Clone() => CloneInternal();
        IMotorDataForLineModuleCombi ICloneable<IMotorDataForLineModuleCombi>.Clone() => CloneInternal();

        /// <summary>
        /// Builds a fresh instance from cloned inputs and a cloned calculator, so the copy starts
        /// with empty caches and recomputes its values on first use instead of sharing the
        /// original's cached objects.
        /// </summary>
        private AlienMotorData CloneInternal() => new AlienMotorData(MotorSelected,
                                                                     CountOfMotors,
                                                                     FeatureInfo.Clone(),
                                                                     MotorProductData.Clone(),
                                                                     ApplicationRequirements.Clone(),
                                                                     SpeedControlMode,
                                                                     Calculator?.Clone());

        #endregion

        #region Equals, GetHashCode

        /// <summary>
        /// Compares inputs in a fixed order and stops at the first mismatch; the cached results and
        /// Calculator are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is not AlienMotorData other) return false;
            if (ReferenceEquals(this, other)) return true;
            if (MotorSelected != other.MotorSelected) return false;
            if (CountOfMotors != other.CountOfMotors) return false;
            if (!FeatureInfo.Equals(other.FeatureInfo)) return false;
            if (!MotorProductData.Equals(other.MotorProductData)) return false;
            if (!ApplicationRequirements.Equals(other.ApplicationRequirements)) return false;
            if (SpeedControlMode != other.SpeedControlMode) return false;

            return true;
        }

        /// <summary>
        /// Hashes exactly the fields Equals compares, keeping equal objects on equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            var hc = new HashCode();

            hc.Add(MotorSelected);
            hc.Add(CountOfMotors);
            hc.Add(FeatureInfo);
            hc.Add(MotorProductData);
            hc.Add(ApplicationRequirements);
            hc.Add(SpeedControlMode);

            return hc.ToHashCode();
        }
        #endregion

        #region Interface Implementation IMotorDataForPowerCables
        /// <summary>
        /// Returns a catalogue value for one motor, not scaled by CountOfMotors: stall current for
        /// synchronous, rated current for asynchronous, and null for any other technology. The
        /// voltage and series arguments are not used.
        /// </summary>
        public SZDouble? GetRelevantMotorCurrent(double terminalVoltage, int? converterSeriesId)
        {
            return FeatureInfo.Technology switch
            {
                Technology.RotarySynchronous => MotorProductData.GeneralData?.StallCurrent,
                Technology.RotaryAsynchronous => MotorProductData.GeneralData?.RatedCurrent,
                _ => default
            };
        }
        /// <summary>
        /// Group RMS current, i.e. per-motor RMS current times the motor count when more than one
        /// motor is configured; null when currents cannot be calculated.
        /// </summary>
        public double? GetRMSLoadCurrent(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
        {
            return GetCurrentsInGroup()?.RmsCurrent;
        }
        /// <summary>
        /// Every technology other than rotary asynchronous, linear included, is reported as
        /// synchronous.
        /// </summary>
        public MotorTechnology GetMotorTechnology()
        {
            return (FeatureInfo.Technology != Technology.RotaryAsynchronous) ? MotorTechnology.Synchron : MotorTechnology.Asynchronous;
        }
        public TechnologySpeedControlMode GetSpeedControlMode()
        {
            return SpeedControlMode;
        }
        /// <summary>
        /// Null whenever the output pulse frequency feature is off, even if operating points could
        /// be calculated.
        /// </summary>
        public double? GetMaximumRequiredOutputFrequency(double terminalVoltage, int? converterSeriesId)
        {
            return FeatureInfo.IsOutputPulseFrequencyFeatureActive() ? GetOperatingPoints()?.MaxFrequency : null;
        }

        public bool IsOverloadCurrentNeeded()
        {
            return !FeatureInfo.Technology.IsSynchronousTechnology();
        }
        #endregion

        #region Interface Implementation IMotorDataForConverter
        /// <summary>
        /// An unselected motor gives empty order number and options. A Siemens order number is
        /// split into base number and short options and the hyphens are stripped from the base; any
        /// other order number is returned as entered with no options.
        /// </summary>
        public IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions()
        {
            if (!MotorSelected) return new OrderNumberWithShortOptions(string.Empty, string.Empty);

            if (MotorProductData.OrderData.IsSiemens.GetValueOrDefault())
            {
                var (orderNoWithOutHyphen, shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(MotorProductData.OrderData.OrderNumber);
                return new OrderNumberWithShortOptions(ArticleWithQuantity.RemoveHyphens(orderNoWithOutHyphen), shortOptions);
            }

            return new OrderNumberWithShortOptions(MotorProductData.OrderData.OrderNumber, string.Empty);
        }
        /// <summary>
        /// Converts the internal power data to the converter type, dropping the continuous
        /// mechanical power; returns null when the motor data is incomplete.
        /// </summary>
        public MotorPowerDataForConverter GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
        {
            var powerData = GetPowerCurveInternal();
            if (powerData == null) return null;
            return new MotorPowerDataForConverter(powerData.PowerOnMotor,
                                                  powerData.PowerOnMotorLoadPoints,
                                                  powerData.ElectricalBrakePeakPower);
        }

        /// <summary>
        /// Wraps the single base and overload powers in one-element sequences and passes null for
        /// the third argument, which the callers read back as the brake peak power.
        /// </summary>
        private PowerDataOnMotor GetPowerCurveInternal()
        {
            if (!IsMotorDataComplete()) return null;

            var powers = CalculateBaseAndOverloadPower();
            return new PowerDataOnMotor([powers.BasePower], [powers.OverloadPower], null, powers.ContinuousMechanicalPower);
        }

        /// <summary>
        /// Selects the formula by technology, with every technology other than rotary asynchronous
        /// or synchronous using the linear formula, and then scales all three powers by the motor
        /// count. The synchronous and linear paths work on single-motor currents, so the count is
        /// applied only once, here.
        /// </summary>
        internal (double BasePower, double OverloadPower, double ContinuousMechanicalPower) CalculateBaseAndOverloadPower()
        {
            var powers = FeatureInfo.Technology switch
            {
                Technology.RotaryAsynchronous => CalculatePowersAsynchronous(ApplicationRequirements.BaseloadWorkloadFactor,
                                                                       ApplicationRequirements.OverloadWorkloadFactor,
                                                                       MotorProductData.GeneralData.RatedPower,
                                                                       MotorProductData.GeneralData.Efficiency),
                Technology.RotarySynchronous => CalculatePowersSynchronous(ApplicationRequirements.BaseloadWorkloadFactor,
                                                                      ApplicationRequirements.OverloadWorkloadFactor,
                                                                      MotorProductData.GeneralData.RatedPower,
                                                                      MotorProductData.GeneralData.StrandResistance,
                                                                      MotorProductData.GeneralData.StallCurrent,
                                                                      MotorProductData.GeneralData.StaticTorque),
                _ => CalculatePowersLinear(ApplicationRequirements.BaseloadWorkloadFactor,
                                              ApplicationRequirements.OverloadWorkloadFactor,
                                              MotorProductData.GeneralData.RatedPower,
                                              MotorProductData.GeneralData.StrandResistance),
            };

            return ApplyMotorCountToPowers(powers);
        }

        /// <summary>
        /// Plain multiplication with no guard, e.g. base 4000, overload 6000, continuous 4000 with
        /// three motors gives 12000, 18000, 12000; a count of one leaves them unchanged.
        /// </summary>
        internal (double BasePower, double OverloadPower, double ContinuousMechanicalPower) ApplyMotorCountToPowers(
            (double BasePower, double OverloadPower, double ContinuousMechanicalPower) powers)
        {
            return (powers.BasePower * CountOfMotors,
                    powers.OverloadPower * CountOfMotors,
                    powers.ContinuousMechanicalPower * CountOfMotors);
        }

        /// <summary>
        /// Efficiency is a percentage divided by 100, and a missing efficiency counts as 1.
        /// Example: factors 0.8 and 1.2, rated power 5, efficiency 90 give mechanical powers 4000
        /// and 6000, electrical powers about 4444.4 and 6666.7, and continuous mechanical power
        /// 4000.
        /// </summary>
        internal static (double BasePower, double OverloadPower, double ContinuousMechanicalPower) CalculatePowersAsynchronous(SZDouble? baseLoadFactor, SZDouble? overLoadFactor, SZDouble? ratedPower, SZDouble? efficiency)
        {
            var eta = efficiency == null ? 1 : efficiency.Value.Value / 100;
            // Zero efficiency would divide by zero below, so all three powers are returned as zero
            // instead.
            if (IsEqual(eta, 0)) return new(0, 0, 0);

            var (baseLoadPower, overLoadPower) = CalculateMechPowers(baseLoadFactor, overLoadFactor, ratedPower);

            var basePower = baseLoadPower / eta;
            var overloadPower = overLoadPower / eta;
            return (basePower, overloadPower, baseLoadPower);
        }

        /// <summary>
        /// Uses the base load operating point with the RMS current and the overload point with the
        /// maximum current; any missing value enters the power calculator as 0. The leading
        /// argument 1 means a single motor, since the count is applied afterwards.
        /// </summary>
        private (double BasePower, double OverloadPower, double ContinuousMechanicalPower) CalculatePowersSynchronous(SZDouble? baseloadFactor,
            SZDouble? overloadFactor,
            SZDouble? ratedPower,
            SZDouble? strandResistance,
            SZDouble? stallCurrent,
            SZDouble? staticTorque)
        {
            var operatingPoints = GetOperatingPoints();
            var currents = GetCurrentsOfSingleMotor();
            var (baseLoadPower, overLoadPower) = CalculateMechPowers(baseloadFactor, overloadFactor, ratedPower);

            var basePower = PowerCalculator.CalculatePowerWithStrandResistance(1,
                                                                               baseLoadPower,
                                                                               operatingPoints?.BaseLoadPoint ?? 0,
                                                                               currents?.RmsCurrent ?? 0,
                                                                               staticTorque?.Value ?? 0,
                                                                               stallCurrent?.Value ?? 0,
                                                                               strandResistance?.Value ?? 0);
            var overloadPower = PowerCalculator.CalculatePowerWithStrandResistance(1,
                                                                   overLoadPower,
                                                                   operatingPoints?.OverloadPoint ?? 0,
                                                                   currents?.MaxCurrent ?? 0,
                                                                   staticTorque?.Value ?? 0,
                                                                   stallCurrent?.Value ?? 0,
                                                                   strandResistance?.Value ?? 0);

            return (basePower, overloadPower, baseLoadPower);
        }

        /// <summary>
        /// Same pairing of operating points and currents as the synchronous path, but the linear
        /// calculator takes no stall current or static torque.
        /// </summary>
        private (double BasePower, double OverloadPower, double ContinuousMechanicalPower) CalculatePowersLinear(SZDouble? baseloadFactor,
            SZDouble? overloadFactor,
            SZDouble? ratedPower,
            SZDouble? strandResistance)
        {
            var operatingPoints = GetOperatingPoints();
            var currents = GetCurrentsOfSingleMotor();
            var (baseLoadPower, overLoadPower) = CalculateMechPowers(baseloadFactor, overloadFactor, ratedPower);

            var basePower = LinearPowerCalculator.CalculatePowerWithStrandResistance(1,
                                                                                     baseLoadPower,
                                                                                     operatingPoints?.BaseLoadPoint ?? 0,
                                                                                     currents?.RmsCurrent ?? 0,
                                                                                     strandResistance?.Value ?? 0);
            var overloadPower = LinearPowerCalculator.CalculatePowerWithStrandResistance(1,
                                                                                         overLoadPower,
                                                                                         operatingPoints?.OverloadPoint ?? 0,
                                                                                         currents?.MaxCurrent ?? 0,
                                                                                         strandResistance?.Value ?? 0);
            return (basePower, overloadPower, baseLoadPower);
        }

        /// <summary>
        /// Load factor times rated power times 1000 for each load case; a null factor or rating
        /// contributes 0, e.g. factor 0.8 and rating 5 give 4000.
        /// </summary>
        private static (double BaseLoadPower, double OverLoadPower) CalculateMechPowers(SZDouble? baseloadFactor, SZDouble? overloadFactor, SZDouble? ratedPower)
        {
            var baseLoadPower = (baseloadFactor?.Value ?? 0) * (ratedPower?.Value ?? 0) * 1000;
            var overloadPower = (overloadFactor?.Value ?? 0) * (ratedPower?.Value ?? 0) * 1000;

            return (baseLoadPower, overloadPower);
        }

        /// <summary>
        /// The fifth argument is true only for a selected motor with complete data, whereas the
        /// order data, series id, rated power and minimum pulse frequency are always passed, even
        /// for an unselected motor.
        /// </summary>
        public MotorDataForFreqConvDimensioning GetMotorDataForConverterDimensioning(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
        {
            var seriesId = GetAlienMotorSeriesId(MotorProductData.OrderData.IsSiemens.GetValueOrDefault());

            return new MotorDataForFreqConvDimensioning(MotorProductData.OrderData.OrderNumber,
                                                        MotorProductData.OrderData.IsSiemens,
                                                        true,
                                                        true,
                                                        MotorSelected && IsMotorDataComplete(),
                                                        seriesId,
                                                        MotorProductData.GeneralData.RatedPower,
                                                        null,
                                                        null,
                                                        MotorProductData.OutputPulseFrequencyData.MinimumPulseFrequency);
        }

        /// <summary>
        /// A static helper, so callers can obtain the series id without an instance.
        /// </summary>
        public static int GetAlienMotorSeriesId(bool isSiemens)
        {
            return isSiemens ? SeriesIdAlien_IsSiemens : SeriesIdAlien_NonSiemens;
        }

        /// <summary>
        /// Returns null for an unselected or incomplete motor. Otherwise dynamic currents come from
        /// the group currents, and the catalogue stall and rated currents are scaled by the same
        /// motor count, so all values describe the whole group.
        /// </summary>
        public MotorCurrentsForConverterDimensioning GetMotorCurrentsForTerminalVoltage(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
        {
            if (!MotorSelected || !IsMotorDataComplete()) return null;

            var currents = GetCurrentsInGroup();
            var scaledStallAndRatedCurrents = ApplyMotorCountToStallAndRatedCurrents(
                MotorProductData.GeneralData.StallCurrent,
                MotorProductData.GeneralData.RatedCurrent?.Value);

            return new MotorCurrentsForConverterDimensioning(
                currents?.RmsCurrent,
                currents?.MaxCurrent,
                currents?.MaxRegenCurrent,
                null,
                scaledStallAndRatedCurrents?.scaledStallCurrent,
                scaledStallAndRatedCurrents?.scaledRatedCurrent,
                null,
                false);
        }

        /// <summary>
        /// Returns null when the speed limit feature is off. Otherwise the catalogue maximum speed
        /// and the calculated available maximum speed are combined by DetermineMaxSpeed before
        /// being reported beside the required speed.
        /// </summary>
        public MotorMaxSpeedDataForConverterDimensioning GetMotorMaxSpeedData(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
        {
            if (!FeatureInfo.IsSpeedLimitFeatureActive()) return null;

            var availableValues = GetAvailableValue();
            var maxSpeed = MotorProductData.GeneralData.MaxSpeed;
            var maxSpeedFromTemperature = MotorEnvironmentalAdjustments.DetermineMaxSpeed(maxSpeed, null, availableValues?.MaxWorkSpeedWith2kV);
            return new MotorMaxSpeedDataForConverterDimensioning(ApplicationRequirements.MaxRequiredWorkSpeed?.Value, maxSpeedFromTemperature?.Value, availableValues?.MaxWorkSpeedWithoutVpm, availableValues?.MaxWorkSpeedWithoutVpm, true, FeatureInfo.Technology.IsSynchronousTechnology());
        }

        /// <summary>
        /// Same rule as GetMaximumRequiredOutputFrequency: the cached maximum frequency, or null
        /// while the pulse frequency feature is off.
        /// </summary>
        public double? GetFrequencyAtOperationPoint(double terminalVoltage, int? converterSeriesId)
        {
            return FeatureInfo.IsOutputPulseFrequencyFeatureActive() ? GetOperatingPoints()?.MaxFrequency : null;
        }

        /// <summary>
        /// With the pulse frequency feature off this reports (0, 0); otherwise missing currents or
        /// operating points are each replaced by 0.
        /// </summary>
        public (double frequency, double power) GetFrequencyAtOverloadPoint(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
        {
            if (!FeatureInfo.IsOutputPulseFrequencyFeatureActive()) return (0, 0);
            var currentOperatingPoints = GetOperatingPoints();
            var currents = GetCurrentsInGroup();

            return (currents?.MaxCurrent ?? 0, currentOperatingPoints?.MaxFrequency ?? 0);
        }

        /// <summary>
        /// Gives an empty list while the pulse frequency feature is off, else exactly one entry
        /// built from the group RMS current and the maximum frequency.
        /// </summary>
        public IList<(double frequency, double power)> GetFrequencyAtAdditionalBaseLoadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
        {
            if (!FeatureInfo.IsOutputPulseFrequencyFeatureActive()) return new List<(double, double)>();
            var currentOperatingPoints = GetOperatingPoints();
            var currents = GetCurrentsInGroup();

            return new List<(double CurrentPoint, double OutputFrequency)>
                        {
                            (currents?.RmsCurrent ?? 0, currentOperatingPoints?.MaxFrequency ?? 0)
                        };
        }

        /// <summary>
        /// Same as the base load variant, but the entry uses the group maximum current.
        /// </summary>
        public IList<(double frequency, double power)> GetFrequencyAtAdditionalOverloadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
        {
            if (!FeatureInfo.IsOutputPulseFrequencyFeatureActive()) return new List<(double, double)>();

            var currentOperatingPoints = GetOperatingPoints();
            var currents = GetCurrentsInGroup();

            return new List<(double CurrentPoint, double OutputFrequency)>
                        {
                            (currents?.MaxCurrent ?? 0, currentOperatingPoints?.MaxFrequency ?? 0)
                        };
        }

        public bool IsReluctanceMotor()
        {
            return false;
        }

        /// <summary>
        /// A null Siemens flag counts as not Siemens.
        /// </summary>
        public bool IsSiemensMotor()
        {
            return MotorProductData.OrderData.IsSiemens.GetValueOrDefault();
        }

        /// <summary>
        /// With the signal connection feature off there is never an encoder; otherwise every signal
        /// type except TTL is treated as an encoder.
        /// </summary>
        public bool HasMotorEncoder()
        {
            if (!FeatureInfo.IsSignalConnFeatureActive()) return false;

            return MotorProductData.ConnectionData.SignalType.GetValueOrDefault() != SignalType.Ttl;
        }

        public GearboxDataForFreqConvDimensioning GetGearboxDataForFreqConvDimensioning()
        {
            return null;
        }

        public GearboxAdapterDataForFreqConvDimensioning GetGearboxAdapterDataForFreqConvDimensioning()
        {
            return null;
        }

        public double? GetLoadCycleDeltaT() => null;

        public double? GetLoadCycleTotalDuration() => null;

        /// <summary>
        /// DC link variant of GetPowerCurve: same gate on complete data, but it keeps the
        /// continuous mechanical power and adds an empty ramp-up power object. The load, thermal
        /// and voltage arguments are not used.
        /// </summary>
        public MotorPowerDataForDcLink GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, (IDiscretizedLoad, ICalculatedLoadPoints) loadForDcLink, double? thermalTimeConstant, CancellationToken cancellationToken)
        {
            var powerData = GetPowerCurveInternal();
            if (powerData == null) return null;
            return new MotorPowerDataForDcLink(powerData.PowerOnMotor,
                                                  powerData.PowerOnMotorLoadPoints,
                                                  powerData.ElectricalBrakePeakPower,
                                                  powerData.ContinuousMechanicalPower,
                                                  new RampupPowerDataOnMotor());
        }
        #endregion

        #region Interface Implementation IMotorDataForLineModuleCombi
        public bool IsSimpleMotorSelection()
        {
            return true;
        }

        public bool IsLoadCharacteristicLoad()
        {
            return false;
        }

        public (double? Acceleration, double? Jerk) GetMotorValuesForLoadCalculation()
        {
            return (null, null);
        }

        /// <summary>
        /// Reports the larger of base and overload power as motoring power and null as generating
        /// power. It calls CalculateBaseAndOverloadPower directly, so the completeness check used
        /// by the power curves does not apply here.
        /// </summary>
        public (double? motoringPower, double? generatingPower) GetMotoringAndGeneratingPower(double? terminalVoltage, double? dcLinkVoltage, int? converterSeriesId)
        {
            var powers = CalculateBaseAndOverloadPower();
            return (Math.Max(powers.BasePower, powers.OverloadPower), default);
        }

        public GearBoxProductData GetGearboxProductData(string gearboxFullOrderNo)
        {
            return null;
        }
        public bool IsBrakeSelectedOnMotor()
        {
            return false;
        }

        /// <summary>
        /// Passes the same group-scaled currents as GetMotorCurrentsForTerminalVoltage, but without
        /// the selection or completeness check; the voltage arguments are not used.
        /// </summary>
        public ConverterApplicationRequirements GetConverterApplicationRequirements(CalculatedVoltages voltage4Selected, IEnumerable<CalculatedVoltages> possibleVoltages)
        {
            var currents = GetCurrentsInGroup();
            var scaledStallAndRatedCurrents = ApplyMotorCountToStallAndRatedCurrents(
                MotorProductData.GeneralData.StallCurrent,
                MotorProductData.GeneralData.RatedCurrent?.Value);

            return new ConverterApplicationRequirements(currents?.RmsCurrent,
                                                        currents?.MaxCurrent,
                                                        currents?.MaxRegenCurrent,
                                                        scaledStallAndRatedCurrents?.scaledStallCurrent,
                                                        scaledStallAndRatedCurrents?.scaledRatedCurrent,
                                                        FeatureInfo.Technology.IsSynchronousTechnology());
        }
        #endregion
    }
}

/*
 * Holds one immutable set of motor operating values: ratings, voltage and speed limits, efficiency
 * classes, order strings and thermal data. All values are given once to the constructor and
 * exposed through get-only properties. Value equality is built from two private helpers that check
 * the properties one after another and stop at the first difference. Equals(object) first screens
 * out null, the same reference and a different runtime type, then hands over to those helpers.
 * SZDouble values are compared through Compare.Double.IsEqual, while enums, integers, flags and
 * strings use the == and != operators. GetHashCode folds the same properties, except
 * CurrentInterpolationData, into one integer.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.ProductData
{
    /// <summary>
    /// Every property is get-only and assigned once in the constructor, so none of the values read
    /// by GetHashCode can change after construction.
    /// </summary>
    public class MotorOperationalData : EqualityComparerBase<MotorOperationalData>
    {
        /// <summary>
        /// Nullable, so != is the lifted form: two nulls compare equal, null against a number
        /// compares unequal, and null hashes as 0.
        /// </summary>
        public int? FreqConvSeriesId { get; }
        public InverterMounting? InverterMounting { get; }
        /// <summary>
        /// Non-nullable enum, so it always holds a value; GetHashCode casts it straight to int.
        /// </summary>
        public Connection Connection { get; }
        /// <summary>
        /// SZDouble appears with ?, so it is a value type. Properties declared without ? always
        /// hold a value, possibly the default one, and only the ? ones can be null.
        /// </summary>
        public Siemens.Sizer.Significance.SZDouble Frequency { get; }
        public OptimizedFor? OptimizedFor { get; }
        public Siemens.Sizer.Significance.SZDouble? PulseFrequency { get; }
        /// <summary>
        /// The three efficiency classes are independent nullable enums. A null class hashes the
        /// same as the member whose underlying value is 0, but equality still tells the two apart.
        /// </summary>
        public EfficiencyClass? EfficiencyClassEu { get; }
        public EfficiencyClass? EfficiencyClassUs { get; }
        public EfficiencyClass? EfficiencyClassChina { get; }
        /// <summary>
        /// Three-state flag: null, true and false are distinct for equality, and null hashes as 0.
        /// </summary>
        public bool? IsPulseEdgeModulation { get; }
        public Siemens.Sizer.Significance.SZDouble ReferenceVoltage { get; }
        public Siemens.Sizer.Significance.SZDouble? WindingVoltage { get; }
        public TemperatureClass? TemperatureClass { get; }
        /// <summary>
        /// Compared with the string operators, which compare contents ordinally and
        /// case-sensitively, and null equals only null.
        /// </summary>
        public string OperationalOrderNumber { get; }
        public string OperationalShortOptions { get; }
        public string Ident { get; }
        /// <summary>
        /// Non-nullable enum, folded into the hash as its int value.
        /// </summary>
        public OverloadCheckMethod OverloadCheckMethod { get; } 
        public Siemens.Sizer.Significance.SZDouble? MaxCurrentTimeConstant { get; }
        public Siemens.Sizer.Significance.SZDouble? K4HeatingFactor { get; }
        public Siemens.Sizer.Significance.SZDouble? K4CoolingFactor { get; }
        /// <summary>
        /// Holds the constructor argument wrapped in braces when it is non-empty; for example ABC
        /// is stored as {ABC}. Null and empty stay as they were given.
        /// </summary>
        public string OperationalExtensionTexts { get; }
        public Siemens.Sizer.Significance.SZDouble MinVoltage { get; }
        public Siemens.Sizer.Significance.SZDouble MaxVoltage { get; }
        public Siemens.Sizer.Significance.SZDouble? ReferenceVoltage4RatedCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble MaxDcLinkVoltage { get; }
        public Siemens.Sizer.Significance.SZDouble RatedPower { get; }
        public Siemens.Sizer.Significance.SZDouble? RatedPowerCatalog { get; }
        public Siemens.Sizer.Significance.SZDouble RatedTorque { get; }
        public Siemens.Sizer.Significance.SZDouble? MaxTorque { get; }
        public Siemens.Sizer.Significance.SZDouble? StallTorque { get; }
        public Siemens.Sizer.Significance.SZDouble RatedSpeed { get; }
        public Siemens.Sizer.Significance.SZDouble MaxSpeed { get; }
        public Siemens.Sizer.Significance.SZDouble RatedCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble MaxCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble? StallCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble? MagnetisingCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble? ShortCircuitCurrent { get; }
        public Siemens.Sizer.Significance.SZDouble? RatedFrequency { get; }
        public Siemens.Sizer.Significance.SZDouble Efficiency { get; }
        public Siemens.Sizer.Significance.SZDouble MaxCurveFactorY { get; }
        /// <summary>
        /// Nullable like MaxSpeedInv_820 below; both hash as 0 when null.
        /// </summary>
        public Siemens.Sizer.Significance.SZDouble? MaxSpeedInv_410 { get; }
        public Siemens.Sizer.Significance.SZDouble? MaxSpeedInv_820 { get; }
        /// <summary>
        /// Three-state flag, compared with lifted != and hashed as 0 when null.
        /// </summary>
        public bool? Allow_vpm { get; }
        public SpeedRange? SpeedRange { get; }
        /// <summary>
        /// Plain bool, so unlike the other flags it has no null state.
        /// </summary>
        public bool IsDaisyChain { get; }


        /// <summary>
        /// These three thermal and resistance values are optional and are compared through the same
        /// IsEqual call as the non-nullable SZDouble values.
        /// </summary>
        public Siemens.Sizer.Significance.SZDouble? StaticTorqueThermal { get; }
        public Siemens.Sizer.Significance.SZDouble? StaticSpeedThermal { get; }
        public Siemens.Sizer.Significance.SZDouble? DefaultResistancePerMeter { get; }

        /// <summary>
        /// Hashed last in GetHashCode and XORed in without the trailing multiply that every earlier
        /// step gets.
        /// </summary>
        public Brake Brake { get; }

        /// <summary>
        /// The only reference-typed property besides the strings, and the only property left out of
        /// GetHashCode. Equality on it goes through the default comparer, so that type's own
        /// equality decides.
        /// </summary>
        public MotorCurrentInterpolationData CurrentInterpolationData { get; }

        /// <summary>
        /// Parameters are positional and not in property order: operationalExtensionTexts comes
        /// before ident, and inverterMounting comes near the end. Callers must match this order.
        /// Many neighbours share a type, so a swap still compiles. No argument is validated, and
        /// null strings and a null CurrentInterpolationData are stored as given.
        /// </summary>
        public MotorOperationalData(int? freqConvSeriesId,
                                    Connection connection,
                                    Siemens.Sizer.Significance.SZDouble frequency,
                                    OptimizedFor? optimizedFor,
                                    Siemens.Sizer.Significance.SZDouble? pulseFrequency,
                                    EfficiencyClass? efficiencyClassEu,
                                    EfficiencyClass? efficiencyClassUs,
                                    EfficiencyClass? efficiencyClassChina,
                                    bool? isPulseEdgeModulation,
                                    Siemens.Sizer.Significance.SZDouble referenceVoltage,
                                    Siemens.Sizer.Significance.SZDouble? windingVoltage,
                                    TemperatureClass? temperatureClass,
                                    string operationalOrderNumber,
                                    string operationalShortOptions,
                                    string operationalExtensionTexts,
                                    string ident,
                                    OverloadCheckMethod overloadCheckMethod,
                                    Siemens.Sizer.Significance.SZDouble? maxCurrentTimeConstant,
                                    Siemens.Sizer.Significance.SZDouble? k4HeatingFactor,
                                    Siemens.Sizer.Significance.SZDouble? k4CoolingFactor,
                                    Siemens.Sizer.Significance.SZDouble minVoltage,
                                    Siemens.Sizer.Significance.SZDouble maxVoltage,
                                    Siemens.Sizer.Significance.SZDouble? referenceVoltage4RatedCurrent,
                                    Siemens.Sizer.Significance.SZDouble maxDcLinkVoltage,
                                    Siemens.Sizer.Significance.SZDouble ratedPower,
                                    Siemens.Sizer.Significance.SZDouble? ratedPowerCatalog,
                                    Siemens.Sizer.Significance.SZDouble ratedTorque,
                                    Siemens.Sizer.Significance.SZDouble? maxTorque,
                                    Siemens.Sizer.Significance.SZDouble? stallTorque,
                                    Siemens.Sizer.Significance.SZDouble ratedSpeed,
                                    Siemens.Sizer.Significance.SZDouble maxSpeed,
                                    Siemens.Sizer.Significance.SZDouble ratedCurrent,
                                    Siemens.Sizer.Significance.SZDouble maxCurrent,
                                    Siemens.Sizer.Significance.SZDouble? stallCurrent,
                                    Siemens.Sizer.Significance.SZDouble? magnetisingCurrent,
                                    Siemens.Sizer.Significance.SZDouble? shortCircuitCurrent,
                                    Siemens.Sizer.Significance.SZDouble? ratedFrequency,
                                    Siemens.Sizer.Significance.SZDouble efficiency,
                                    Siemens.Sizer.Significance.SZDouble maxCurveFactorY,
                                    bool? allow_vpm,
                                    Siemens.Sizer.Significance.SZDouble? maxSpeedInv_410,
                                    Siemens.Sizer.Significance.SZDouble? maxSpeedInv_820,
                                    InverterMounting? inverterMounting,
                                    SpeedRange? speedRange,
                                    bool isDaisyChain,
                                    Siemens.Sizer.Significance.SZDouble? staticTorqueThermal,
                                    Siemens.Sizer.Significance.SZDouble? staticSpeedThermal,
                                    Siemens.Sizer.Significance.SZDouble? defaultResistancePerMeter,
                                    Brake brake,
                                    MotorCurrentInterpolationData currentInterpolationData)
        {
            // Assignments follow property declaration order rather than parameter order. Each one
            // is independent, so reordering them has no effect.
            FreqConvSeriesId = freqConvSeriesId;
            InverterMounting = inverterMounting;
            Connection = connection;
            Frequency = frequency;
            OptimizedFor = optimizedFor;
            PulseFrequency = pulseFrequency;
            EfficiencyClassEu = efficiencyClassEu;
            EfficiencyClassUs = efficiencyClassUs;
            EfficiencyClassChina = efficiencyClassChina;
            IsPulseEdgeModulation = isPulseEdgeModulation;
            ReferenceVoltage = referenceVoltage;
            WindingVoltage = windingVoltage;
            TemperatureClass = temperatureClass;
            OperationalOrderNumber = operationalOrderNumber;
            OperationalShortOptions = operationalShortOptions;
            Ident = ident;
            OverloadCheckMethod = overloadCheckMethod;
            MaxCurrentTimeConstant = maxCurrentTimeConstant;
            K4HeatingFactor = k4HeatingFactor;
            K4CoolingFactor = k4CoolingFactor;
            // The wrap runs on every construction. Passing {ABC} therefore stores {{ABC}}, while
            // the IsNullOrEmpty test keeps an empty argument from becoming a bare {}.
            OperationalExtensionTexts = !string.IsNullOrEmpty(operationalExtensionTexts) ? "{" + operationalExtensionTexts + "}" : operationalExtensionTexts;
            MinVoltage = minVoltage;
            MaxVoltage = maxVoltage;
            ReferenceVoltage4RatedCurrent = referenceVoltage4RatedCurrent;
            MaxDcLinkVoltage = maxDcLinkVoltage;
            RatedPower = ratedPower;
            RatedPowerCatalog = ratedPowerCatalog;
            RatedTorque = ratedTorque;
            MaxTorque = maxTorque;
            StallTorque = stallTorque;
            RatedSpeed = ratedSpeed;
            MaxSpeed = maxSpeed;
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
            StallCurrent = stallCurrent;
            MagnetisingCurrent = magnetisingCurrent;
            ShortCircuitCurrent = shortCircuitCurrent;
            RatedFrequency = ratedFrequency;
            Efficiency = efficiency;
            MaxCurveFactorY = maxCurveFactorY;
            Allow_vpm = allow_vpm;
            MaxSpeedInv_410 = maxSpeedInv_410;
            MaxSpeedInv_820 = maxSpeedInv_820;
            SpeedRange = speedRange;
            IsDaisyChain = isDaisyChain;
            StaticTorqueThermal = staticTorqueThermal;
            StaticSpeedThermal = staticSpeedThermal;
            DefaultResistancePerMeter = defaultResistancePerMeter;
            Brake = brake;
            CurrentInterpolationData = currentInterpolationData;
        }

        /// <summary>
        /// Compares every property in two stages and returns false at the first mismatch. It reads
        /// other's properties at once without a null check; Equals(object) screens out null before
        /// calling it.
        /// </summary>
        protected bool Equals(MotorOperationalData other)
        {
            // EqualsFirstPart and EqualsSecondPart together check all fifty properties, each
            // exactly once, so a new property must be added to one of them and to GetHashCode.
            if (!EqualsFirstPart(other))
            {
                return false;
            }

            if (!EqualsSecondPart(other))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Covers the properties declared from FreqConvSeriesId to K4CoolingFactor, except
        /// InverterMounting, which EqualsSecondPart checks.
        /// </summary>
        private bool EqualsFirstPart(MotorOperationalData other)
        {
            // Lifted != on int?: null against null passes, while null against any number fails.
            if (FreqConvSeriesId != other.FreqConvSeriesId)
            {
                return false;
            }

            if (Connection != other.Connection)
            {
                return false;
            }

            // SZDouble values go through Compare.Double.IsEqual rather than !=. The same call also
            // takes the nullable ones, such as PulseFrequency below.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Frequency, other.Frequency))
            {
                return false;
            }

            if (OptimizedFor != other.OptimizedFor)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(PulseFrequency, other.PulseFrequency))
            {
                return false;
            }

            if (EfficiencyClassEu != other.EfficiencyClassEu)
            {
                return false;
            }

            if (EfficiencyClassUs != other.EfficiencyClassUs)
            {
                return false;
            }

            if (EfficiencyClassChina != other.EfficiencyClassChina)
            {
                return false;
            }

            // Lifted comparison on bool?, so null differs from both true and false.
            if (IsPulseEdgeModulation != other.IsPulseEdgeModulation)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceVoltage, other.ReferenceVoltage))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(WindingVoltage, other.WindingVoltage))
            {
                return false;
            }

            if (TemperatureClass != other.TemperatureClass)
            {
                return false;
            }

            // String != compares contents, so two separately built but identical strings still
            // match.
            if (OperationalOrderNumber != other.OperationalOrderNumber)
            {
                return false;
            }

            if (OperationalShortOptions != other.OperationalShortOptions)
            {
                return false;
            }

            // Compares the brace-wrapped form stored by the constructor, so two objects built from
            // the same raw text still match.
            if (OperationalExtensionTexts != other.OperationalExtensionTexts)
            {
                return false;
            }

            if (Ident != other.Ident)
            {
                return false;
            }

            if (OverloadCheckMethod != other.OverloadCheckMethod)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxCurrentTimeConstant, other.MaxCurrentTimeConstant))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(K4HeatingFactor, other.K4HeatingFactor))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(K4CoolingFactor, other.K4CoolingFactor))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Covers the limits, ratings, remaining options, Brake and CurrentInterpolationData,
        /// returning false at the first difference as EqualsFirstPart does.
        /// </summary>
        private bool EqualsSecondPart(MotorOperationalData other)
        {
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MinVoltage, other.MinVoltage))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxVoltage, other.MaxVoltage))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ReferenceVoltage4RatedCurrent, other.ReferenceVoltage4RatedCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxDcLinkVoltage, other.MaxDcLinkVoltage))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedPower, other.RatedPower))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedPowerCatalog, other.RatedPowerCatalog))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedTorque, other.RatedTorque))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxTorque, other.MaxTorque))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(StallTorque, other.StallTorque))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedSpeed, other.RatedSpeed))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxSpeed, other.MaxSpeed))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedCurrent, other.RatedCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxCurrent, other.MaxCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(StallCurrent, other.StallCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MagnetisingCurrent, other.MagnetisingCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ShortCircuitCurrent, other.ShortCircuitCurrent))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedFrequency, other.RatedFrequency))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Efficiency, other.Efficiency))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxCurveFactorY, other.MaxCurveFactorY))
            {
                return false;
            }
            
            // Lifted comparison on bool?: null matches only null.
            if (Allow_vpm != other.Allow_vpm)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxSpeedInv_410, other.MaxSpeedInv_410))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxSpeedInv_820, other.MaxSpeedInv_820))
            {
                return false;
            }

            // InverterMounting is declared near the top but checked here; where it sits in the
            // sequence does not change the result.
            if (InverterMounting != other.InverterMounting)
            {
                return false;
            }

            if (SpeedRange != other.SpeedRange)
            {
                return false;
            }

            // Plain bool comparison, because IsDaisyChain has no null state.
            if (IsDaisyChain != other.IsDaisyChain)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(StaticTorqueThermal, other.StaticTorqueThermal))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(StaticSpeedThermal, other.StaticSpeedThermal))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(DefaultResistancePerMeter, other.DefaultResistancePerMeter))
            {
                return false;
            }

            // Brake is an enum, so this compares its values.
            if (Brake != other.Brake)
            {
                return false;
            }

            // EqualityComparer.Default treats two nulls as equal and one null as unequal without
            // throwing, and otherwise defers to the equality defined by
            // MotorCurrentInterpolationData.
            if (!EqualityComparer<MotorCurrentInterpolationData>.Default.Equals(CurrentInterpolationData, other.CurrentInterpolationData))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null gives false and the same reference gives true before any property is read.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires exactly the same runtime type, so an instance of a derived class never
            // equals a plain MotorOperationalData, even when every value matches.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail after the type check, and it selects the protected overload
            // that compares the properties.
            return Equals((MotorOperationalData)obj);
        }

        /// <summary>
        /// Builds the hash by XORing each property's hash into the running value and multiplying by
        /// 397. The unchecked block makes the multiplications wrap on overflow instead of throwing,
        /// even in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds tighter than XOR, so the seed is (FreqConvSeriesId hash *
                // 397) ^ Connection, then times 397. For example, id 1 and a Connection with value
                // 2 give 397 ^ 2 = 399, and 399 * 397 = 158403.
                var hashCode = (FreqConvSeriesId.GetHashCode() * 397 ^ (int)Connection) * 397;
                hashCode = (hashCode ^ Frequency.GetHashCode()) * 397;
                hashCode = (hashCode ^ OptimizedFor.GetHashCode()) * 397;
                hashCode = (hashCode ^ PulseFrequency.GetHashCode()) * 397;
                // A null enum cast to int? falls back to 0 through ??, giving the same
                // contribution as an enum member whose value is 0.
                hashCode = (hashCode ^ ((int?)EfficiencyClassEu ?? 0)) * 397;
                hashCode = (hashCode ^ ((int?)EfficiencyClassUs ?? 0)) * 397;
                hashCode = (hashCode ^ ((int?)EfficiencyClassChina ?? 0)) * 397;
                hashCode = (hashCode ^ IsPulseEdgeModulation.GetHashCode()) * 397;
                hashCode = (hashCode ^ ReferenceVoltage.GetHashCode()) * 397;
                // The HasValue test followed by GetValueOrDefault gives the same number as the
                // Nullable GetHashCode used on neighbouring lines, which also returns 0 for null,
                // so both styles are interchangeable.
                hashCode = (hashCode ^ (WindingVoltage.HasValue ? WindingVoltage.GetValueOrDefault().GetHashCode() : 0)) * 397;
                hashCode = (hashCode ^ ((int?)TemperatureClass ?? 0)) * 397;
                // Folds the four strings and OverloadCheckMethod in one expression, each step
                // being (previous * 397) ^ next, with null strings contributing 0. On runtimes
                // that randomize string hashing, such as .NET Core, this result differs between
                // process runs.
                hashCode = (((((hashCode ^ (OperationalOrderNumber != null ? OperationalOrderNumber.GetHashCode() : 0)) * 397 ^ (OperationalShortOptions != null ? OperationalShortOptions.GetHashCode() : 0)) * 397 ^ (OperationalExtensionTexts != null ? OperationalExtensionTexts.GetHashCode() : 0)) * 397 ^ (Ident != null ? Ident.GetHashCode() : 0)) * 397 ^ (int)OverloadCheckMethod) * 397;
                hashCode = (hashCode ^ MaxCurrentTimeConstant.GetHashCode()) * 397;
                hashCode = (hashCode ^ K4HeatingFactor.GetHashCode()) * 397;
                hashCode = (hashCode ^ K4CoolingFactor.GetHashCode()) * 397;
                hashCode = (hashCode ^ MinVoltage.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxVoltage.GetHashCode()) * 397;
                hashCode = (hashCode ^ ReferenceVoltage4RatedCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxDcLinkVoltage.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedPower.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedPowerCatalog.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedTorque.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxTorque.GetHashCode()) * 397;
                hashCode = (hashCode ^ StallTorque.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedSpeed.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxSpeed.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ StallCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ MagnetisingCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ ShortCircuitCurrent.GetHashCode()) * 397;
                hashCode = (hashCode ^ RatedFrequency.GetHashCode()) * 397;
                hashCode = (hashCode ^ Efficiency.GetHashCode()) * 397;
                hashCode = (hashCode ^ MaxCurveFactorY.GetHashCode()) * 397;
                // Null contributes 0, the same as the Nullable GetHashCode used elsewhere.
                hashCode = (hashCode ^ (Allow_vpm.HasValue ? Allow_vpm.Value.GetHashCode() : 0)) * 397;
                hashCode = (hashCode ^ (MaxSpeedInv_410.HasValue ? MaxSpeedInv_410.GetValueOrDefault().GetHashCode() : 0)) * 397;
                hashCode = (hashCode ^ (MaxSpeedInv_820.HasValue ? MaxSpeedInv_820.GetValueOrDefault().GetHashCode() : 0)) * 397;
                // InverterMounting is hashed here, in the same position it has in
                // EqualsSecondPart, not where it is declared.
                hashCode = (hashCode ^ (InverterMounting.HasValue ? InverterMounting.GetValueOrDefault().GetHashCode() : 0)) * 397;
                hashCode = (hashCode ^ (SpeedRange.HasValue ? SpeedRange.GetValueOrDefault().GetHashCode() : 0)) * 397;
                hashCode = (hashCode ^ IsDaisyChain.GetHashCode()) * 397;
                hashCode = (hashCode ^ StaticTorqueThermal.GetHashCode()) * 397;
                hashCode = (hashCode ^ StaticSpeedThermal.GetHashCode()) * 397;
                hashCode = (hashCode ^ DefaultResistancePerMeter.GetHashCode()) * 397;
                // Brake ends the chain with a plain XOR. CurrentInterpolationData is not folded
                // in, so objects that differ only in it share a hash code.
                return hashCode ^ Brake.GetHashCode();
            }
        }
    }
}

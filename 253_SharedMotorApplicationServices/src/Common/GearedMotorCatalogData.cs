using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;

namespace Shared.Motor.ApplicationServices.Common
{
    /// <summary>
    /// This class represents the data of a S4 catalog entry for an asynchronous 3-phase motor.
    /// </summary>
    public class GearedMotorCatalogData : EqualityComparerBase<GearedMotorCatalogData>, ICloneable<GearedMotorCatalogData>
    {
        /// <summary>
        /// The maximum continuous torque is the highest mechanical torque that can be produced at the motor shaft without causing excessive heating for both constant and variable loads.
        /// </summary>
        public SZDouble? MaxMechanicalTorque { get; }
        /// <summary>
        /// The maximum rotation speed refers to the highest speed at which the motor is capable of operating safely and reliably without suffering mechanical failure or compromising performance effectiveness.
        /// </summary>
        public SZDouble MaxRotationSpeed { get; }
        /// <summary>
        /// The rated power output, often referred to as the nominal power, indicates the highest level of output the motor is capable of supplying to the driven machine under standard operating conditions. However, if the motor is operated at this rated power level for an extended period, the windings will experience an excessive temperature rise, resulting in a breakdown of the insulation.
        /// </summary>
        public SZDouble RatedPower { get; }
        public SZDouble RatedSpeed { get; }
        public SZDouble RatedTorque { get; }
        public SZDouble RatedCurrent { get; }
        public SZDouble? RatedFrequency { get; }
        /// <summary>
        /// The Connection (STAR or DELTA)
        /// </summary>
        public Connection Connection { get; }
        /// <summary>
        /// Technology (Induction or PMSM)
        /// </summary>
        public MotorTechnology MotorTechnology { get; }
        /// <summary>
        /// The minium voltage the motor can be loaded with (usually 320V)
        /// </summary>
        public SZDouble MinTerminalVoltage { get; }
        /// <summary>
        /// The maximum voltage the motor can be loaded with (usually 480V)
        /// </summary>
        public SZDouble MaxTerminalVoltage { get; }
        /// <summary>
        /// The maximum DC link voltage the motor can be loaded with.
        /// </summary>
        public SZDouble MaxDcLinkVoltage { get; }
        /// <summary>
        /// The maximum current the motor can be loaded with.
        /// </summary>
        public SZDouble MaxCurrent { get; }
        /// <summary>
        /// The maximum installation altitude where the motor can be used (e.g. 1000m)
        /// </summary>
        public SZDouble MaxInstallationAltitude { get; }
        /// <summary>
        /// The maximum temperature at the ambient where the motor can be used (e.g. 40°C)
        /// </summary>
        public SZDouble MaxAmbientTemperature { get; }
        /// <summary>
        /// The efficiency class the motor has (e.g. IE3)
        /// </summary>
        public EfficiencyClass? EfficiencyClassEu { get; }

        /// <summary>
        /// The efficiency class the motor has (e.g. IE3)
        /// </summary>
        public EfficiencyClass? EfficiencyClassUs { get; }

        /// <summary>
        /// The efficiency class the motor has (e.g. IE3)
        /// </summary>
        public EfficiencyClass? EfficiencyClassChina { get; }
        /// <summary>
        /// The frequency that the torque control chooses to run the motor. (e.g. 200Hz)
        /// </summary>
        public SZDouble MotorFrequency { get; }
        /// <summary>
        /// The moment of inertia (mass moment of inertia in Sizer Worlds). This is the moment of inertia in the rotor.
        /// </summary>
        public SZDouble MotorInertia { get; }
        /// <summary>
        /// The number of poles the motor has (e.g. 2,4,6)
        /// </summary>
        public long NumberOfPoles { get; }
        /// <summary>
        /// The motor control algorithm that generates the highest efficiency value or the strongest dynamic performance response.
        /// </summary>
        public OptimizedFor? OptimizedFor { get; }

        /// <summary>
        /// Constructs a new <see cref="GearedMotorCatalogData"/>.
        /// </summary>
        /// <param name="maxMechanicalTorque">The maximum mechanical torque the motor is specified for (Md max), given in Nm. May be <c>null</c>, because the S4 Communication Framework only provides the optional value <c>Mdmax</c>.</param>
        /// <param name="maxRotationSpeed">The maximum rotation speed the motor is specified for (n max), given in <c>rpm</c>.</param>
        /// <param name="ratedPower">The rated power the motor produces at <paramref name="ratedSpeed"/> (<c>nn</c>), <paramref name="ratedTorque"/> (<c>Mn</c>) and with the <paramref name="ratedCurrent"/>, given in <c>kW</c>.</param>
        /// <param name="ratedSpeed">The rated speed of the motor, given in <c>rpm</c>.</param>
        /// <param name="ratedTorque">The rated torque of the motor, given in <c>Nm</c>.</param>
        /// <param name="ratedCurrent">The current of the motor at rated frequency, given in <c>A</c>.</param>
        /// <param name="ratedFrequency">The rated frequency of the motor, given in <c>Hz</c>.</param>
        /// <param name="connection">The connection type of the motor.</param>
        /// <param name="motorTechnology">The technology of the motor.</param>
        /// <param name="minTerminalVoltage">The minimum terminal voltage the motor can be loaded with, given in <c>V</c>.</param>
        /// <param name="maxTerminalVoltage">The maximum terminal voltage the motor can be loaded with, given in <c>V</c>.</param>
        /// <param name="maxDcLinkVoltage">The maximum DC link voltage the motor can be loaded with, given in <c>V</c>.</param>
        /// <param name="maxCurrent">The maximum current the motor can be loaded with, given in <c>A</c>.</param>
        /// <param name="maxInstallationAltitude">The maximum installation altitude the motor can be used at, given in <c>m</c>.</param>
        /// <param name="maxAmbientTemperature">The maximum ambient temperature the motor can be used at, given in <c>°C</c>.</param>
        /// <param name="efficiencyClassEu">The efficiency class of the EU.</param>
        /// <param name="efficiencyClassUs">The efficiency class of the US.</param>
        /// <param name="efficiencyClassChina">The efficiency class of China.</param>
        /// <param name="motorFrequency">The control point frequency the motor should be operated at, given in <c>Hz</c>.</param>
        /// <param name="motorInertia">The moment of internal of this motor alone (which excludes gear inertia, load inertia, etc.).</param>
        /// <param name="numberOfPoles">The amount of poles this motor has.</param>
        /// <param name="optimizedFor">Indicator where control algorithm was optimized for.</param>
        public GearedMotorCatalogData(
            SZDouble? maxMechanicalTorque,
            SZDouble maxRotationSpeed,
            SZDouble ratedPower,
            SZDouble ratedSpeed,
            SZDouble ratedTorque,
            SZDouble ratedCurrent,
            SZDouble? ratedFrequency,
            Connection connection,
            MotorTechnology motorTechnology,
            SZDouble minTerminalVoltage,
            SZDouble maxTerminalVoltage,
            SZDouble maxDcLinkVoltage,
            SZDouble maxCurrent,
            SZDouble maxInstallationAltitude,
            SZDouble maxAmbientTemperature,
            EfficiencyClass? efficiencyClassEu,
            EfficiencyClass? efficiencyClassUs,
            EfficiencyClass? efficiencyClassChina,
            SZDouble motorFrequency,
            SZDouble motorInertia,
            long numberOfPoles,
            OptimizedFor? optimizedFor)
        {
            // Values are stored as given, with no range or consistency checks. For example,
            // MinTerminalVoltage may exceed MaxTerminalVoltage, and NumberOfPoles may be zero or
            // negative. Callers are responsible for the catalog values being plausible.
            MaxMechanicalTorque = maxMechanicalTorque;
            MaxRotationSpeed = maxRotationSpeed;
            RatedPower = ratedPower;
            RatedSpeed = ratedSpeed;
            RatedTorque = ratedTorque;
            RatedCurrent = ratedCurrent;
            RatedFrequency = ratedFrequency;
            Connection = connection;
            MotorTechnology = motorTechnology;
            MinTerminalVoltage = minTerminalVoltage;
            MaxTerminalVoltage = maxTerminalVoltage;
            MaxDcLinkVoltage = maxDcLinkVoltage;
            MaxCurrent = maxCurrent;
            MaxInstallationAltitude = maxInstallationAltitude;
            MaxAmbientTemperature = maxAmbientTemperature;
            EfficiencyClassEu = efficiencyClassEu;
            EfficiencyClassUs = efficiencyClassUs;
            EfficiencyClassChina = efficiencyClassChina;
            MotorFrequency = motorFrequency;
            MotorInertia = motorInertia;
            NumberOfPoles = numberOfPoles;
            OptimizedFor = optimizedFor;
        }
        /// <summary>
        /// Creates a copy of this <see cref="GearedMotorCatalogData"/> instance.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public GearedMotorCatalogData Clone() => new(MaxMechanicalTorque, MaxRotationSpeed, RatedPower, RatedSpeed, RatedTorque, RatedCurrent,
            RatedFrequency, Connection, MotorTechnology, MinTerminalVoltage, MaxTerminalVoltage, MaxDcLinkVoltage,
            MaxCurrent, MaxInstallationAltitude, MaxAmbientTemperature, EfficiencyClassEu, EfficiencyClassUs, EfficiencyClassChina,
            MotorFrequency, MotorInertia, NumberOfPoles, OptimizedFor);

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // Comparing the instance with itself returns true at once, before any field is read.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A null argument, or an argument of another type, is not equal.
            if (obj is not GearedMotorCatalogData o)
            {
                return false;
            }

            // The comparison is split into three blocks, each returning at the first field that
            // differs. Together the blocks cover all 22 constructor fields. A new field has to go
            // into one of the blocks, otherwise two entries that differ only in that field compare
            // as equal.
            if (!GearedMotorCatalogDataBlock1Equals(o))
            {
                return false;
            }

            if (!GearedMotorCatalogDataBlock2Equals(o))
            {
                return false;
            }

            if (!GearedMotorCatalogDataBlock3Equals(o))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the efficiency classes, the control frequency, the inertia, the pole count and
        /// the optimisation target. Enums and the long pole count must match exactly. Only
        /// MotorFrequency and MotorInertia are compared within a tolerance.
        /// </summary>
        private bool GearedMotorCatalogDataBlock3Equals(GearedMotorCatalogData o)
        {
            // Lifted comparison on nullable enums: null equals null, and null never equals a set
            // class.
            if (EfficiencyClassEu != o.EfficiencyClassEu)
            {
                return false;
            }

            if (EfficiencyClassUs != o.EfficiencyClassUs)
            {
                return false;
            }

            if (EfficiencyClassChina != o.EfficiencyClassChina)
            {
                return false;
            }

            // Compared within the numeric tolerance of the Significance library, not bit for bit.
            if (!Double.IsEqual(MotorFrequency, o.MotorFrequency))
            {
                return false;
            }

            if (!Double.IsEqual(MotorInertia, o.MotorInertia))
            {
                return false;
            }

            if (NumberOfPoles != o.NumberOfPoles)
            {
                return false;
            }

            if (OptimizedFor != o.OptimizedFor)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the connection, the technology and the operating limits. The two enums must
        /// match exactly, and the voltages, current, altitude and temperature are compared within a
        /// tolerance.
        /// </summary>
        private bool GearedMotorCatalogDataBlock2Equals(GearedMotorCatalogData o)
        {
            if (Connection != o.Connection)
            {
                return false;
            }

            if (MotorTechnology != o.MotorTechnology)
            {
                return false;
            }

            if (!Double.IsEqual(MinTerminalVoltage, o.MinTerminalVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxTerminalVoltage, o.MaxTerminalVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxDcLinkVoltage, o.MaxDcLinkVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxCurrent, o.MaxCurrent))
            {
                return false;
            }

            if (!Double.IsEqual(MaxInstallationAltitude, o.MaxInstallationAltitude))
            {
                return false;
            }

            if (!Double.IsEqual(MaxAmbientTemperature, o.MaxAmbientTemperature))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the torque, speed, power, current and frequency ratings. Each value is compared
        /// within a numeric tolerance.
        /// </summary>
        private bool GearedMotorCatalogDataBlock1Equals(GearedMotorCatalogData o)
        {
            // MaxMechanicalTorque and RatedFrequency are the only nullable numeric fields. They
            // use IsNullableEqual, so a null value on one side and a number on the other makes the
            // comparison fail, while null on both sides counts as equal.
            if (!Double.IsNullableEqual(MaxMechanicalTorque, o.MaxMechanicalTorque))
            {
                return false;
            }

            if (!Double.IsEqual(MaxRotationSpeed, o.MaxRotationSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(RatedPower, o.RatedPower))
            {
                return false;
            }

            if (!Double.IsEqual(RatedSpeed, o.RatedSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(RatedTorque, o.RatedTorque))
            {
                return false;
            }

            if (!Double.IsEqual(RatedCurrent, o.RatedCurrent))
            {
                return false;
            }

            if (!Double.IsNullableEqual(RatedFrequency, o.RatedFrequency))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes every field by its exact value, while Equals compares the SZDouble fields
            // within a numeric tolerance. Two entries that Equals treats as equal but that differ
            // by a tiny amount can therefore hash differently, so dictionary and set lookups may
            // miss them. Any field added to the constructor has to be added both here and in one
            // of the Equals blocks.
            var hash = new HashCode();
            hash.Add(MaxMechanicalTorque);
            hash.Add(MaxRotationSpeed);
            hash.Add(RatedPower);
            hash.Add(RatedSpeed);
            hash.Add(RatedTorque);
            hash.Add(RatedCurrent);
            hash.Add(RatedFrequency);
            hash.Add(Connection);
            hash.Add(MotorTechnology);
            hash.Add(MinTerminalVoltage);
            hash.Add(MaxTerminalVoltage);
            hash.Add(MaxDcLinkVoltage);
            hash.Add(MaxCurrent);
            hash.Add(MaxInstallationAltitude);
            hash.Add(MaxAmbientTemperature);
            hash.Add(EfficiencyClassEu);
            hash.Add(EfficiencyClassUs);
            hash.Add(EfficiencyClassChina);
            hash.Add(MotorFrequency);
            hash.Add(MotorInertia);
            hash.Add(NumberOfPoles);
            hash.Add(OptimizedFor);
            return hash.ToHashCode();
        }
    }
}

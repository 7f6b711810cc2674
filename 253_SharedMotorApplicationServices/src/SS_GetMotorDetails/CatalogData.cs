/*
 * Holds one motor's catalog ratings and limits as a value object that cannot change once built.
 * The constructor sets every get-only property, and Clone rebuilds a new instance from the same
 * values. Equals checks all twenty-seven properties. Numeric ratings go through the Double
 * comparer aliased above rather than ==, while the enums, the pole count and the availability flag
 * must match exactly. The comparison is split into three private block methods that Equals calls
 * in turn, and it stops at the first mismatch. GetHashCode feeds the same twenty-seven properties
 * into System.HashCode.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDetails
{
    /// <summary>
    /// Every property is get-only and is assigned only in the constructor, so an instance keeps the
    /// values it was built with for its whole lifetime.
    /// </summary>
    public class CatalogData : EqualityComparerBase<CatalogData>, ICloneable<CatalogData>
    {
        /// <summary>
        /// Stores the arguments as given, with no range or consistency checks. Nullable parameters
        /// may be passed as null and are kept as null.
        /// </summary>
        public CatalogData(SZDouble? maxMechanicalTorque,
                           SZDouble maxRotationSpeed,
                           SZDouble ratedPower,
                           SZDouble? ratedPowerCatalog,
                           SZDouble ratedSpeed,
                           SZDouble ratedTorque,
                           SZDouble ratedCurrent,
                           SZDouble? ratedFrequency,
                           SZDouble referenceVoltageMotor,
                           SZDouble? windingVoltageMotor,
                           Connection connection,
                           MotorTechnology motorTechnology,
                           Type type,
                           SZDouble minTerminalVoltage,
                           SZDouble maxTerminalVoltage,
                           SZDouble maxDCLinkVoltage,
                           SZDouble maxCurrent,
                           SZDouble maxInstallationAltitude,
                           SZDouble maxAmbientTemperature,
                           EfficiencyClass? efficiencyClassEu,
                           EfficiencyClass? efficiencyClassUs,
                           EfficiencyClass? efficiencyClassChina,
                           OptimizedFor? optimizedFor,
                           SZDouble motorFrequency,
                           SZDouble motorInertia,
                           long numberOfPoles, 
                           bool motorAvailable)
        {
            MaxMechanicalTorque = maxMechanicalTorque;
            RatedPowerCatalog = ratedPowerCatalog;
            MaxRotationSpeed = maxRotationSpeed;
            RatedPower = ratedPower;
            RatedSpeed = ratedSpeed;
            RatedTorque = ratedTorque;
            RatedCurrent = ratedCurrent;
            RatedFrequency = ratedFrequency;
            ReferenceVoltageMotor = referenceVoltageMotor;
            WindingVoltageMotor = windingVoltageMotor;
            Connection = connection;
            MotorTechnology = motorTechnology;
            Type = type;
            MinTerminalVoltage = minTerminalVoltage;
            MaxTerminalVoltage = maxTerminalVoltage;
            MaxDCLinkVoltage = maxDCLinkVoltage;
            MaxCurrent = maxCurrent;
            MaxInstallationAltitude = maxInstallationAltitude;
            MaxAmbientTemperature = maxAmbientTemperature;
            EfficiencyClassEu = efficiencyClassEu;
            EfficiencyClassUs = efficiencyClassUs;
            EfficiencyClassChina = efficiencyClassChina;
            OptimizedFor = optimizedFor;
            MotorFrequency = motorFrequency;
            MotorInertia = motorInertia;
            NumberOfPoles = numberOfPoles;
            MotorAvailable = motorAvailable;
        }

        public SZDouble? MaxMechanicalTorque { get;  }
        
        public SZDouble MaxRotationSpeed { get; }

        public SZDouble RatedPower { get; }
        
        public SZDouble? RatedPowerCatalog { get;  }

        public SZDouble RatedSpeed { get; }

        public SZDouble RatedTorque { get; }

        public SZDouble RatedCurrent { get; }

        public SZDouble? RatedFrequency { get;  }

        public SZDouble ReferenceVoltageMotor { get;  }

        public SZDouble? WindingVoltageMotor { get; }
        
        public Connection Connection { get;  }

        public MotorTechnology MotorTechnology { get;  }

        /// <summary>
        /// Type is the motor enum brought in by the using alias, not System.Type, so comparisons
        /// with != in Equals compare enum values.
        /// </summary>
        public Type Type { get;  }

        public SZDouble MinTerminalVoltage { get;  }

        public SZDouble MaxTerminalVoltage { get;  }

        public SZDouble MaxDCLinkVoltage { get; }

        public SZDouble MaxCurrent { get; }

        public SZDouble MaxInstallationAltitude { get; }

        public SZDouble MaxAmbientTemperature { get;  }

        public EfficiencyClass? EfficiencyClassEu { get;  }

        public EfficiencyClass? EfficiencyClassUs { get;  }

        public EfficiencyClass? EfficiencyClassChina { get;  }

        public OptimizedFor? OptimizedFor { get;  }
        
        public SZDouble MotorFrequency { get; }
        
        public SZDouble MotorInertia { get; }

        /// <summary>
        /// The pole count is an integer and is compared exactly in Equals, unlike the SZDouble
        /// ratings.
        /// </summary>
        public long NumberOfPoles { get; }
        
        public bool MotorAvailable { get; }

        public CatalogData Clone()
        {
            // Named arguments bind each property to its parameter by name, so reordering the
            // constructor's parameters cannot silently swap two ratings here. The SZDouble values
            // are passed straight through and no Clone is called on them.
            return new CatalogData(maxMechanicalTorque: MaxMechanicalTorque,
                maxRotationSpeed: MaxRotationSpeed,
                ratedPower: RatedPower,
                ratedPowerCatalog: RatedPowerCatalog,
                ratedSpeed: RatedSpeed,
                ratedTorque: RatedTorque,
                ratedCurrent: RatedCurrent,
                ratedFrequency: RatedFrequency,
                referenceVoltageMotor:ReferenceVoltageMotor,
                windingVoltageMotor: WindingVoltageMotor,
                connection: Connection,
                motorTechnology: MotorTechnology,
                type: Type,
                minTerminalVoltage: MinTerminalVoltage,
                maxTerminalVoltage: MaxTerminalVoltage,
                maxDCLinkVoltage: MaxDCLinkVoltage,
                maxCurrent: MaxCurrent,
                maxInstallationAltitude: MaxInstallationAltitude,
                maxAmbientTemperature: MaxAmbientTemperature,
                efficiencyClassEu: EfficiencyClassEu,
                efficiencyClassUs: EfficiencyClassUs,
                efficiencyClassChina: EfficiencyClassChina,
                optimizedFor: OptimizedFor,
                motorFrequency: MotorFrequency,
                motorInertia: MotorInertia,
                numberOfPoles: NumberOfPoles, 
                motorAvailable: MotorAvailable);
        }
        
        /// <summary>
        /// The same-reference check returns early. The type test then also rejects null, because
        /// 'is' is false for a null object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is CatalogData other))
            {
                return false;
            }

            // The blocks run in order and each returns at its first differing property. A mismatch
            // in a rated value therefore skips the voltage, environment and efficiency checks.
            if (!CatalogDataBlock1Equals(catalogDataBlock:other))
            {
                return false;
            }

            if (!CatalogDataBlock2Equals(catalogDataBlock:other))
            {
                return false;
            }

            if (!CatalogDataBlock3Equals(catalogDataBlock:other))
            {
                return false;
            }

            // The availability flag is the only property not covered by a block method, so it is
            // checked last and must match exactly.
            if (MotorAvailable != other.MotorAvailable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the environmental limits, the three efficiency classes, the optimization
        /// target, the frequency, the inertia and the pole count. The nullable enums use lifted !=,
        /// so two nulls count as equal and a null never equals a set class.
        /// </summary>
        private bool CatalogDataBlock3Equals(CatalogData catalogDataBlock)
        {
            if (!Double.IsEqual(MaxInstallationAltitude, catalogDataBlock.MaxInstallationAltitude))
            {
                return false;
            }

            if (!Double.IsEqual(MaxAmbientTemperature, catalogDataBlock.MaxAmbientTemperature))
            {
                return false;
            }

            if (EfficiencyClassEu != catalogDataBlock.EfficiencyClassEu)
            {
                return false;
            }

            if (EfficiencyClassUs != catalogDataBlock.EfficiencyClassUs)
            {
                return false;
            }

            if (EfficiencyClassChina != catalogDataBlock.EfficiencyClassChina)
            {
                return false;
            }

            if (OptimizedFor != catalogDataBlock.OptimizedFor)
            {
                return false;
            }

            if (!Double.IsEqual(MotorFrequency, catalogDataBlock.MotorFrequency))
            {
                return false;
            }

            if (!Double.IsEqual(MotorInertia, catalogDataBlock.MotorInertia))
            {
                return false;
            }

            if (NumberOfPoles != catalogDataBlock.NumberOfPoles)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the reference and winding voltages, the connection, the technology and the
        /// type, then the terminal, DC-link and current limits. The three enums must match exactly,
        /// and the SZDouble values use Double.IsEqual.
        /// </summary>
        private bool CatalogDataBlock2Equals(CatalogData catalogDataBlock)
        {
            if (!Double.IsEqual(ReferenceVoltageMotor, catalogDataBlock.ReferenceVoltageMotor))
            {
                return false;
            }

            if (!Double.IsEqual(WindingVoltageMotor, catalogDataBlock.WindingVoltageMotor))
            {
                return false;
            }

            if (Connection != catalogDataBlock.Connection)
            {
                return false;
            }

            if (MotorTechnology != catalogDataBlock.MotorTechnology)
            {
                return false;
            }

            if (Type != catalogDataBlock.Type)
            {
                return false;
            }

            if (!Double.IsEqual(MinTerminalVoltage, catalogDataBlock.MinTerminalVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxTerminalVoltage, catalogDataBlock.MaxTerminalVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxDCLinkVoltage, catalogDataBlock.MaxDCLinkVoltage))
            {
                return false;
            }

            if (!Double.IsEqual(MaxCurrent, catalogDataBlock.MaxCurrent))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the rated values, the maximum speed and the catalog power and torque figures.
        /// In this block the three nullable ratings use IsNullableEqual and the five non-nullable
        /// ones use IsEqual.
        /// </summary>
        private bool CatalogDataBlock1Equals(CatalogData catalogDataBlock)
        {
            if (!Double.IsNullableEqual(RatedFrequency, catalogDataBlock.RatedFrequency))
            {
                return false;
            }

            if (!Double.IsEqual(RatedCurrent, catalogDataBlock.RatedCurrent))
            {
                return false;
            }

            if (!Double.IsEqual(RatedTorque, catalogDataBlock.RatedTorque))
            {
                return false;
            }

            if (!Double.IsEqual(RatedSpeed, catalogDataBlock.RatedSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(RatedPower, catalogDataBlock.RatedPower))
            {
                return false;
            }

            if (!Double.IsEqual(MaxRotationSpeed, catalogDataBlock.MaxRotationSpeed))
            {
                return false;
            }

            if (!Double.IsNullableEqual(RatedPowerCatalog, catalogDataBlock.RatedPowerCatalog))
            {
                return false;
            }

            if (!Double.IsNullableEqual(MaxMechanicalTorque, catalogDataBlock.MaxMechanicalTorque))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds every property in the same order the constructor assigns them. HashCode.Add hashes
        /// each value with its default equality comparer. System.HashCode is seeded per process, so
        /// these hash values must not be stored or compared across runs.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(MaxMechanicalTorque);
            hashCode.Add(RatedPowerCatalog);
            hashCode.Add(MaxRotationSpeed);
            hashCode.Add(RatedPower);
            hashCode.Add(RatedSpeed);
            hashCode.Add(RatedTorque);
            hashCode.Add(RatedCurrent);
            hashCode.Add(RatedFrequency);
            hashCode.Add(ReferenceVoltageMotor);
            hashCode.Add(WindingVoltageMotor);
            hashCode.Add(Connection);
            hashCode.Add(MotorTechnology);
            hashCode.Add(Type);
            hashCode.Add(MinTerminalVoltage);
            hashCode.Add(MaxTerminalVoltage);
            hashCode.Add(MaxDCLinkVoltage);
            hashCode.Add(MaxCurrent);
            hashCode.Add(MaxInstallationAltitude);
            hashCode.Add(MaxAmbientTemperature);
            hashCode.Add(EfficiencyClassEu);
            hashCode.Add(EfficiencyClassUs);
            hashCode.Add(EfficiencyClassChina);
            hashCode.Add(OptimizedFor);
            hashCode.Add(MotorFrequency);
            hashCode.Add(MotorInertia);
            hashCode.Add(NumberOfPoles);
            hashCode.Add(MotorAvailable);
            return hashCode.ToHashCode();
        }
    }
}

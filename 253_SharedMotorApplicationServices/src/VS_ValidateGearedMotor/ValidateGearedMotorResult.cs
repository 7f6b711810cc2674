/*
 * Holds the outcome of one geared-motor validation in read-only properties: motor and gearbox
 * dimensioning statuses, load currents, stall current, required output frequency, summed inertia,
 * fit and service-factor checks, configuration engine output, braking checks, gearbox category,
 * planetary results, default VPM and gearbox data. GetValidationResult folds the separate check
 * states into one overall state through SumStateCalculator, and any absent check counts as Ok.
 * Clone copies the current data and the configuration engine result and reuses the other members.
 * Equals and GetHashCode both cover all fifteen properties.
 */
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainModel;
using System;
using Shared.Motor.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.GearedMotor;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.ApplicationServices.VS_ValidateGearedMotor
{
    public class ValidateGearedMotorResult: EqualityComparerBase<ValidateGearedMotorResult>,
        ICloneable<ValidateGearedMotorResult>
    {
        #region Properties

        public MotorDimensioningStatus DimensioningStatus { get;  }
        public  GearBoxDimensioningStatus  GearBoxDimensioningStatus { get;  }
        public  MotorCurrentsForLoads  CurrentData { get;  }
        public  SZDouble? StallCurrent { get;  }
        public  double? RequiredOutputFrequency { get;  }
        public  double? SumOfMotorInertia { get;  }
        public  ValidationResult? GearboxFitsMotor { get;  }
        public  ValidationResult? OkServiceFactor { get;  }
        public ConfigurationEngineServiceResult ConfigurationEngineResult { get;  }
        public  ElectricalBrakingChecksResult  ElectricalBrakingCheckResults { get;  }
        public  MechanicalBrakeCheckStatus  MechanicalBrakeCheckStatus { get;  }
        public  GearboxCategory  GearboxCategory { get;  }
        public PlanetaryGearboxResults PlanetaryGearboxResults { get; }
        public DefaultVPM DefaultVpm { get; }
        public GearBoxData GearBoxData { get;  }
        #endregion
        #region Constructor
        /// <summary>
        /// Only the motor dimensioning status is required. Every other argument defaults to null or
        /// to its type's default, so a caller can report an early outcome with just the motor
        /// status, and GetValidationResult then counts the missing checks as Ok.
        /// </summary>
        public ValidateGearedMotorResult(MotorDimensioningStatus dimensioningStatus, ConfigurationEngineServiceResult configurationEngineResult = default, GearBoxDimensioningStatus gearBoxDimensioningStatus = default, MotorCurrentsForLoads currentData = default, SZDouble? stallCurrent = default, double? requiredOutputFrequency = default, double? sumOfMotorInertia = default, ValidationResult? gearboxFitsMotor = default, ValidationResult? okServiceFactor = default, ElectricalBrakingChecksResult electricalBrakingCheckResults = default, MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus = default, GearboxCategory gearboxCategory = default, PlanetaryGearboxResults planetaryGearboxResults = default, DefaultVPM defaultVpm = default, GearBoxData gearBoxData = default)
        {
            DimensioningStatus = dimensioningStatus;
            ConfigurationEngineResult = configurationEngineResult;
            GearBoxDimensioningStatus = gearBoxDimensioningStatus;
            CurrentData = currentData;
            StallCurrent = stallCurrent;
            RequiredOutputFrequency = requiredOutputFrequency;
            SumOfMotorInertia = sumOfMotorInertia;
            GearboxFitsMotor = gearboxFitsMotor;
            OkServiceFactor = okServiceFactor;
            ElectricalBrakingCheckResults = electricalBrakingCheckResults;
            MechanicalBrakeCheckStatus = mechanicalBrakeCheckStatus;
            GearboxCategory = gearboxCategory;
            PlanetaryGearboxResults = planetaryGearboxResults;
            DefaultVpm = defaultVpm;
            GearBoxData = gearBoxData;
        }

        #endregion
        /// <summary>
        /// Only CurrentData and ConfigurationEngineResult go through Clone. The other members, such
        /// as GearBoxDimensioningStatus and ElectricalBrakingCheckResults, are passed along as the
        /// same objects, so the copy and the original share them.
        /// </summary>
        public ValidateGearedMotorResult Clone()
        {
            var clonedCurrentData = CurrentData?.Clone();

            var clonedConfigurationEngineResult = ConfigurationEngineResult?.Clone();

            return new ValidateGearedMotorResult(DimensioningStatus, clonedConfigurationEngineResult, GearBoxDimensioningStatus, clonedCurrentData, StallCurrent, RequiredOutputFrequency, SumOfMotorInertia, GearboxFitsMotor, OkServiceFactor,
                ElectricalBrakingCheckResults, MechanicalBrakeCheckStatus, GearboxCategory, PlanetaryGearboxResults, DefaultVpm, GearBoxData);
        }

        /// <summary>
        /// Builds a list of the six states that are always present, adds the two optional ones when
        /// they are set, and hands the whole list to SumStateCalculator.GetSumState for one overall
        /// state.
        /// </summary>
        public ValidationResult GetValidationResult()
        {
            // If a status object is missing, or the nested state read from it is null, that check
            // counts as Ok.
            var dimensioningStatus = DimensioningStatus?.Ok_Applicability ?? ValidationResult.Ok;
            var gearBoxDimensioningStatus = GearBoxDimensioningStatus?.Mechanical?.Ok_LoadGearBox ?? ValidationResult.Ok;
            var gearboxDimSpecsAndPortfolioStatus = GearBoxDimensioningStatus?.DimSpecsAndPortfolio.SumState ?? ValidationResult.Ok;
            var electricalBrakingCheckResult = ElectricalBrakingCheckResults?.Ok_Applicability ?? ValidationResult.Ok;
            var mechanicalBrakeCheckResult = MechanicalBrakeCheckStatus?.Ok_Applicability ?? ValidationResult.Ok;
            // The planetary results use an explicit null test instead of ?. but follow the same
            // rule: when they are absent, the entry is Ok.
            var gearboxDimSpecsPortfoliAndPlanetsResult = (PlanetaryGearboxResults != null) ? PlanetaryGearboxResults.SumState : ValidationResult.Ok;

            var result = new List<ValidationResult>
            {
                dimensioningStatus,
                gearBoxDimensioningStatus,
                gearboxDimSpecsAndPortfolioStatus,
                electricalBrakingCheckResult,
                mechanicalBrakeCheckResult,
                gearboxDimSpecsPortfoliAndPlanetsResult
            };

            // The two nullable checks are added only when they are set. For example, with
            // DimensioningStatus null and both checks set, the list holds eight entries and the
            // first is Ok; with neither check set, it holds six.
            if (GearboxFitsMotor != null)
                result.Add((ValidationResult)GearboxFitsMotor);

            if (OkServiceFactor != null)
                result.Add((ValidationResult)OkServiceFactor);

            // The caller gets back a single ValidationResult, and SumStateCalculator decides how
            // the entries combine into it.
            return SumStateCalculator.GetSumState(result);
        }

        public override bool Equals(object obj)
        {
            // When both sides are the same instance, the fifteen member checks below are skipped.
            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is ValidateGearedMotorResult other))
                return false;

            if (!EqualityComparer<MotorDimensioningStatus>.Default.Equals(DimensioningStatus, other.DimensioningStatus))
                return false;
            if (!EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(ConfigurationEngineResult, other.ConfigurationEngineResult))
                return false;
            if (!EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(GearBoxDimensioningStatus, other.GearBoxDimensioningStatus))
                return false;
            if (!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(CurrentData, other.CurrentData))
                return false;
            // The stall current and the output frequency are compared with the significance
            // library's nullable Double helper instead of ==.
            if (!Double.IsNullableEqual(StallCurrent, other.StallCurrent))
                return false;
            if (!Double.IsNullableEqual(RequiredOutputFrequency, other.RequiredOutputFrequency))
                return false;
            if (!Double.IsEqual(SumOfMotorInertia, other.SumOfMotorInertia))
                return false;
            // Lifted comparison on the nullable results: two nulls match, while a null and a set
            // value do not.
            if (GearboxFitsMotor != other.GearboxFitsMotor)
                return false;
            if (OkServiceFactor != other.OkServiceFactor)
                return false;
            if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(ElectricalBrakingCheckResults, other.ElectricalBrakingCheckResults))
                return false;
            // The static object.Equals handles a null on either side before it calls the instance
            // Equals.
            if (!Equals(MechanicalBrakeCheckStatus, other.MechanicalBrakeCheckStatus))
                return false;
            if (!EqualityComparer<GearboxDimSpecsAndPortfolioStatus>.Default.Equals(this.PlanetaryGearboxResults, other.PlanetaryGearboxResults)) return false;
            if (GearboxCategory != other.GearboxCategory)
                return false;

            if (!EqualityComparer<DefaultVPM>.Default.Equals(this.DefaultVpm, other.DefaultVpm))
                return false;
            if (!EqualityComparer<GearBoxData>.Default.Equals(GearBoxData, other.GearBoxData))
                return false;

            return true;
        }

        /// <summary>
        /// Hashes the same fifteen members that Equals compares, each added through HashCode.Add,
        /// which also accepts null members.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(DimensioningStatus);
            hashCode.Add(ConfigurationEngineResult);
            hashCode.Add(GearBoxDimensioningStatus);
            hashCode.Add(CurrentData);
            hashCode.Add(StallCurrent);
            hashCode.Add(RequiredOutputFrequency);
            hashCode.Add(SumOfMotorInertia);
            hashCode.Add(GearboxFitsMotor);
            hashCode.Add(OkServiceFactor);
            hashCode.Add(ElectricalBrakingCheckResults);
            hashCode.Add(MechanicalBrakeCheckStatus);
            hashCode.Add(this.PlanetaryGearboxResults);
            hashCode.Add(GearboxCategory);
            hashCode.Add(this.DefaultVpm);
            hashCode.Add(GearBoxData);

            return hashCode.ToHashCode();
        }
    }
}

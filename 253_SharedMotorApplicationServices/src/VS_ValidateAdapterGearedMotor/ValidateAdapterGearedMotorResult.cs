/*
 * Holds the outcome of validating a motor combined with an adapter and gearbox. The outcome covers
 * dimensioning statuses for the motor, gearbox and adapter, two configuration engine results, load
 * currents, brake checks and a few derived numbers. All sixteen values are set once through the
 * constructor or one of two factories that leave most of them null. GetValidationResult folds the
 * part statuses into one overall verdict through SumStateCalculator, and any missing part counts
 * as Unknown. Clone deep-copies three members and passes the rest over as they are, while Equals
 * and GetHashCode both walk all sixteen properties.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
namespace Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor {
	/// <summary>
	/// Every property is getter-only, so an instance cannot change after construction, and a
	/// changed result means building a new object.
	/// </summary>
	public class ValidateAdapterGearedMotorResult : EqualityComparerBase<ValidateAdapterGearedMotorResult>, 
	ICloneable<ValidateAdapterGearedMotorResult> {
		#region Properties

		public MotorDimensioningStatus DimensioningStatus { get; }
		public GearBoxDimensioningStatus GearBoxDimensioningStatus { get; }
		public GearBoxAdapterDimensioningStatus AdapterDimensioningStatus { get; }
		public MotorCurrentsForLoads CurrentData { get; }
		public SZDouble? StallCurrent { get; }
		public double? RequiredOutputFrequency { get; }
		public double? SumOfMotorInertia { get; }
		/// <summary>
		/// These two checks are nullable because they may not have been run at all;
		/// GetValidationResult includes them only when they hold a value.
		/// </summary>
		public ValidationResult? GearboxFitsMotor { get; }
		public ValidationResult? OkServiceFactor { get; }
		public ConfigurationEngineServiceResult ConfigurationEngineResultMotor { get; }
		public ConfigurationEngineServiceResult ConfigurationEngineResultAdapterGearBox { get; }
		public ElectricalBrakingChecksResult ElectricalBrakingCheckResults { get; }
		public MechanicalBrakeCheckStatus MechanicalBrakeCheckStatus { get; }
		public DefaultVPM Default_VPM { get; }
		public bool ShowHintThermalBehaviour { get; }
		public GearBoxData GearBoxData { get; }
		#endregion Properties

		#region Constructor
		/// <summary>
		/// No argument is checked, so any member may be null; the factories and Clone depend on
		/// this.
		/// </summary>
		public ValidateAdapterGearedMotorResult(
			MotorDimensioningStatus dimensioningStatus,
			ConfigurationEngineServiceResult configurationEngineResultMotor,
			ConfigurationEngineServiceResult configurationEngineResultAdapterGearBox,
			GearBoxDimensioningStatus gearBoxDimensioningStatus,
			GearBoxAdapterDimensioningStatus adapterDimensioningStatus,
			MotorCurrentsForLoads currentData,
			SZDouble? stallCurrent,
			double? requiredOutputFrequency,
			double? sumOfMotorInertia,
			ValidationResult? gearboxFitsMotor,
			ValidationResult? okServiceFactor,
			ElectricalBrakingChecksResult electricalBrakingCheckResults,
			MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus,
			DefaultVPM defaultVpm,
			bool showHintThermalBehaviour,
			GearBoxData gearBoxData) {
			this.DimensioningStatus = dimensioningStatus;
			this.ConfigurationEngineResultMotor = configurationEngineResultMotor;
			this.ConfigurationEngineResultAdapterGearBox = configurationEngineResultAdapterGearBox;
			this.GearBoxDimensioningStatus = gearBoxDimensioningStatus;
			this.AdapterDimensioningStatus = adapterDimensioningStatus;
			this.CurrentData = currentData;
			this.StallCurrent = stallCurrent;
			this.RequiredOutputFrequency = requiredOutputFrequency;
            this.SumOfMotorInertia = sumOfMotorInertia;
            this.GearboxFitsMotor = gearboxFitsMotor;
            this.OkServiceFactor = okServiceFactor;
            this.ElectricalBrakingCheckResults = electricalBrakingCheckResults;
            this.MechanicalBrakeCheckStatus = mechanicalBrakeCheckStatus;
            this.Default_VPM = defaultVpm;
            this.ShowHintThermalBehaviour = showHintThermalBehaviour;
			this.GearBoxData = gearBoxData;
        }
		#endregion Constructor
		#region Methods

		/// <summary>
		/// Gives a placeholder with nothing filled in and ShowHintThermalBehaviour false; calling
		/// GetValidationResult on it passes six Unknown entries to SumStateCalculator.
		/// </summary>
		public static ValidateAdapterGearedMotorResult CreateWithEmptyValues()	{
			return new ValidateAdapterGearedMotorResult(
                dimensioningStatus: null,
                configurationEngineResultMotor: null,
                configurationEngineResultAdapterGearBox : null,
                gearBoxDimensioningStatus: null,
                adapterDimensioningStatus: null,
                currentData: null,
                stallCurrent : null,
                requiredOutputFrequency: null,
                sumOfMotorInertia: null,
                gearboxFitsMotor: null,
                okServiceFactor: null,
                electricalBrakingCheckResults: null,
                mechanicalBrakeCheckStatus: null,
                defaultVpm: null,
                showHintThermalBehaviour: false,
				gearBoxData: null);
        }

        /// <summary>
        /// Fills only the motor status, so GetValidationResult sees that status's Ok_Applicability
        /// followed by five Unknown entries and no optional checks.
        /// </summary>
        public static ValidateAdapterGearedMotorResult CreateWithDimStatus(MotorDimensioningStatus dimStatus)
        {
            return new ValidateAdapterGearedMotorResult(
                dimensioningStatus: dimStatus,
                configurationEngineResultMotor: null,
                configurationEngineResultAdapterGearBox : null,
                gearBoxDimensioningStatus: null,
                adapterDimensioningStatus: null,
                currentData: null,
                stallCurrent: null,
                requiredOutputFrequency: null,
                sumOfMotorInertia: null,
                gearboxFitsMotor: null,
                okServiceFactor: null,
                electricalBrakingCheckResults: null,
                mechanicalBrakeCheckStatus: null,
                defaultVpm: null,
                showHintThermalBehaviour: false,
                gearBoxData: null);
        }

        /// <inheritdoc />
        public ValidateAdapterGearedMotorResult Clone() {
			// Only CurrentData and the two configuration engine results are copied through their
			// own Clone; every other member goes into the new instance as the same value or
			// reference.
			MotorCurrentsForLoads currentData = null;
			if(this.CurrentData != null) {
				currentData = this.CurrentData.Clone();
			}
			
			// Starting from null and cloning only when the source is set keeps a null member null
			// in the copy instead of throwing on Clone.
			ConfigurationEngineServiceResult
				configurationEngineResultMotor =
					null;
			if(this.ConfigurationEngineResultMotor != null) {
				configurationEngineResultMotor = this.ConfigurationEngineResultMotor.Clone();
			}

			ConfigurationEngineServiceResult
				configurationEngineResultAdapterGearBox =
					null;
			if (this.ConfigurationEngineResultAdapterGearBox != null)
			{
				configurationEngineResultAdapterGearBox = this.ConfigurationEngineResultAdapterGearBox.Clone();
			}
			return new ValidateAdapterGearedMotorResult(
				this.DimensioningStatus,
				configurationEngineResultMotor,
				configurationEngineResultAdapterGearBox,
                this.GearBoxDimensioningStatus,
                this.AdapterDimensioningStatus,
                currentData, this.StallCurrent, this.RequiredOutputFrequency, this.SumOfMotorInertia, this.GearboxFitsMotor, this.OkServiceFactor,
                 this.ElectricalBrakingCheckResults, this.MechanicalBrakeCheckStatus, this.Default_VPM, this.ShowHintThermalBehaviour, this.GearBoxData);
        }
		
		/// <summary>
		/// Collects one entry per part in a fixed order: motor, gearbox load, gearbox portfolio sum
		/// state, adapter load, electrical braking, mechanical brake. Each lookup goes through ?.
		/// on its owning object, so an absent owner yields null, and ?? then turns that null into
		/// Unknown.
		/// </summary>
		public ValidationResult GetValidationResult() {
			var motorDimStatus = this.DimensioningStatus?.Ok_Applicability;
			var gearboxLoad = this.GearBoxDimensioningStatus?.Mechanical.Ok_LoadGearBox;
			var gearboxSumState = this.GearBoxDimensioningStatus?.DimSpecsAndPortfolio.SumState;
			var adapterLoad = this.AdapterDimensioningStatus?.Ok_LoadAdapter;
			var electricsResult = this.ElectricalBrakingCheckResults?.Ok_Applicability;
			var mechBrakeResult = this.MechanicalBrakeCheckStatus?.Ok_Applicability;
			var sumStates = new List<ValidationResult> {
				motorDimStatus ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
				gearboxLoad ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
				gearboxSumState ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
				adapterLoad ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
				electricsResult ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown,
				mechBrakeResult ?? Shared.Common.DomainModel.Commons.Enums.ValidationResult.Unknown
			};
			// The optional checks are appended only when set, so the list has between six and
			// eight entries; for example, with only OkServiceFactor set it ends with seven.
			if(this.GearboxFitsMotor.HasValue) {
				sumStates.Add(this.GearboxFitsMotor.Value);
			}
			if(this.OkServiceFactor.HasValue) {
				sumStates.Add(this.OkServiceFactor.Value);
			}

			// The ordered list of part verdicts is reduced to the single verdict that this method
			// returns.
			var sumState = SumStateCalculator.GetSumState(sumStates);
			
			return sumState;
		}

		/// <summary>
		/// A reference match returns true at once, and the pattern test rejects both null and other
		/// types. After that, members are compared in declaration order and the method returns
		/// false at the first difference.
		/// </summary>
		public override bool Equals(object obj) {
			if(ReferenceEquals(this, obj)) return true;
			if(!(obj is ValidateAdapterGearedMotorResult other)) return false;

			if(!EqualityComparer<MotorDimensioningStatus>.Default.Equals(this.DimensioningStatus, other.DimensioningStatus))
				return false;
			if(!EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(this.ConfigurationEngineResultMotor, other.ConfigurationEngineResultMotor))
				return false;
			if(!EqualityComparer<ConfigurationEngineServiceResult>.Default.Equals(this.ConfigurationEngineResultAdapterGearBox, other.ConfigurationEngineResultAdapterGearBox))
				return false;
			if(!EqualityComparer<GearBoxDimensioningStatus>.Default.Equals(this.GearBoxDimensioningStatus, other.GearBoxDimensioningStatus))
				return false;
			if(!EqualityComparer<GearBoxAdapterDimensioningStatus>.Default.Equals(this.AdapterDimensioningStatus, other.AdapterDimensioningStatus))
				return false;
			if(!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(this.CurrentData, other.CurrentData))
				return false;
			// The three numeric values are compared through the significance library's
			// Compare.Double.IsEqual rather than with ==, and the nullable overload takes the
			// possibly missing values directly.
			if(!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.StallCurrent, other.StallCurrent))
				return false;
			if(!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.RequiredOutputFrequency, other.RequiredOutputFrequency))
				return false;
			if(!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.SumOfMotorInertia, other.SumOfMotorInertia))
				return false;
			// Lifted == on nullable enums treats two nulls as equal and a null against any value
			// as unequal.
			if(this.GearboxFitsMotor != other.GearboxFitsMotor)
				return false;
			if(this.OkServiceFactor != other.OkServiceFactor)
				return false;
			if(!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(this.ElectricalBrakingCheckResults, other.ElectricalBrakingCheckResults))
				return false;
			// The static object.Equals first handles the case where either side is null, and only
			// then calls the virtual Equals of the status.
			if(!Equals(this.MechanicalBrakeCheckStatus, other.MechanicalBrakeCheckStatus))
				return false;
			if(!EqualityComparer<DefaultVPM>.Default.Equals(this.Default_VPM, other.Default_VPM))
				return false;
			// The hint flag counts too, so two results with identical checks that differ only in
			// the hint are unequal.
			if(this.ShowHintThermalBehaviour != other.ShowHintThermalBehaviour) {
				return false;
			}
			if(!EqualityComparer<GearBoxData>.Default.Equals(this.GearBoxData, other.GearBoxData)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Feeds the same sixteen members into System.HashCode in declaration order. A null member
		/// is accepted by HashCode.Add, which keeps placeholder results from the factories
		/// hashable.
		/// </summary>
		public override int GetHashCode() {
			var hash = new HashCode();
			hash.Add(this.DimensioningStatus);
			hash.Add(this.ConfigurationEngineResultMotor);
			hash.Add(this.ConfigurationEngineResultAdapterGearBox);
			hash.Add(this.GearBoxDimensioningStatus);
			hash.Add(this.AdapterDimensioningStatus);
			hash.Add(this.CurrentData);
			hash.Add(this.StallCurrent);
			hash.Add(this.RequiredOutputFrequency);
			hash.Add(this.SumOfMotorInertia);
			hash.Add(this.GearboxFitsMotor);
			hash.Add(this.OkServiceFactor);
			hash.Add(this.ElectricalBrakingCheckResults);
			hash.Add(this.MechanicalBrakeCheckStatus);
			hash.Add(this.Default_VPM);
			hash.Add(this.ShowHintThermalBehaviour);
			hash.Add(this.GearBoxData);
			return hash.ToHashCode();
		}

		#endregion Methods
	}
}

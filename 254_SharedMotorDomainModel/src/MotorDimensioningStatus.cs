/*
 * Holds the validation results of a motor dimensioning run as six grouped status objects
 * (environment, mains, constraints, load motor, portfolio settings, dimensioning specs) plus three
 * standalone results, and folds them into combined states with GetSumState. Each group exposes its
 * own SumState. The Ok_ group properties read those, and SumState, Ok_Applicability and
 * Ok_Calculatable combine them in lists. For binary serialization every group writes its entries
 * into one shared SerializationInfo, and on the way back each group's constructor reads from that
 * same info, so entry names must stay unique across groups. Equality and hashing compare the
 * groups and the three standalone results member by member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using StatusMains = Shared.Motor.DomainModel.MotorDimensioningStatusMains;
using StatusConstraints = Shared.Motor.DomainModel.MotorDimensioningStatusConstraints;

namespace Shared.Motor.DomainModel
{
	/// <summary>
	/// Every property of this class is get-only, so a status does not change after construction; a
	/// different status is built as a new object through a constructor or Clone.
	/// </summary>
	[Serializable]
	public class MotorDimensioningStatus : EqualityComparerBase<MotorDimensioningStatus>, ISerializable
	{
		/// <summary>
		/// Starts with every group and every standalone result at ValidationResult.Ok, so a fresh
		/// status reports Ok everywhere.
		/// </summary>
		public MotorDimensioningStatus()
		{
			Environment = new MotorOrGearboxDimensioningStatusEnvironment();
			Mains = new StatusMains();
			Constraints = new StatusConstraints();
			LoadMotor = new MotorDimensioningStatusLoadMotor();
			PortfolioSettings = new MotorDimensioningStatusPortfolioSettings();
			DimensioningSpecs = new MotorDimensioningStatusDimensioningSpecs();
			OkOperatingConditions = ValidationResult.Ok;
			OkProductAvailableInDatabase = ValidationResult.Ok;
			OkSelectedFreqConv = ValidationResult.Ok;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatus"/> class.
		/// </summary>
		/// <param name="statusEnvironment">The status environment</param>
		/// <param name="statusMains">The status mains</param>
		/// <param name="statusConstraints">The status constraints</param>
		/// <param name="statusLoadMotor">The status load motor</param>
		/// <param name="statusPortfolioSettings">The status portfolio settings</param>
		/// <param name="statusDimensioningSpecs">The status dimensioning specs</param>
		/// <param name="okProductAvailableInDatabase">Validation result informing if the selected product is found in database</param>
		/// <param name="okOperatingConditions">Validation result informing if inputs are valid</param>
		/// <param name="okSelectedFreqConv">Validation result informing if the selected frequency converter is correct</param>
		public MotorDimensioningStatus(
			MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
			StatusMains statusMains,
			StatusConstraints statusConstraints,
			MotorDimensioningStatusLoadMotor statusLoadMotor,
			MotorDimensioningStatusPortfolioSettings statusPortfolioSettings,
			MotorDimensioningStatusDimensioningSpecs statusDimensioningSpecs,
			ValidationResult okProductAvailableInDatabase,
			ValidationResult okOperatingConditions,
			ValidationResult okSelectedFreqConv)
		{
			// The groups are stored as given, without null checks, so callers must pass non-null
			// groups. A null group makes the Ok_ group properties, SumState, Ok_Calculatable and
			// GetObjectData throw, while Clone and GetHashCode tolerate it.
			Environment = statusEnvironment;
			Mains = statusMains;
			Constraints = statusConstraints;
			LoadMotor = statusLoadMotor;
			PortfolioSettings = statusPortfolioSettings;
			DimensioningSpecs = statusDimensioningSpecs;
			OkProductAvailableInDatabase = okProductAvailableInDatabase;
			OkOperatingConditions = okOperatingConditions;
			OkSelectedFreqConv = okSelectedFreqConv;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatus"/> class.
		/// </summary>
		/// <param name="validationResult">The global validation result that overrides all state values</param>
		public MotorDimensioningStatus(ValidationResult validationResult)
		{
			// Each group receives the single result through its own one-result constructor, so
			// every individual result, in every group and here, equals the passed one.
			Environment = new MotorOrGearboxDimensioningStatusEnvironment(validationResult);
			Mains = new StatusMains(validationResult);
			Constraints = new StatusConstraints(validationResult);
			LoadMotor = new MotorDimensioningStatusLoadMotor(validationResult);
			PortfolioSettings = new MotorDimensioningStatusPortfolioSettings(validationResult);
			DimensioningSpecs = new MotorDimensioningStatusDimensioningSpecs(validationResult);
			OkProductAvailableInDatabase = validationResult;
			OkOperatingConditions = validationResult;
			OkSelectedFreqConv = validationResult;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatus"/> class for binary deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The reference to the serialization context from which we deserialize.</param>
		public MotorDimensioningStatus(SerializationInfo info, StreamingContext context) : base()
		{
			// The environment, mains and constraints constructors enumerate the whole shared
			// SerializationInfo and pick out only the names they know, so their call order need
			// not match GetObjectData. A missing entry leaves that property at its type default
			// rather than Ok.
			Environment = new MotorOrGearboxDimensioningStatusEnvironment(info, context);
			Mains = new StatusMains(info, context);
			Constraints = new StatusConstraints(info, context);
			LoadMotor = new MotorDimensioningStatusLoadMotor(info, context);
			PortfolioSettings = new MotorDimensioningStatusPortfolioSettings(info, context);
			// The standalone results are read under their property names via nameof, the same keys
			// GetObjectData writes. Renaming one of these properties changes its key, so it no
			// longer matches data written before the rename.
			OkProductAvailableInDatabase = StateSerializer.Deserialize(info, context, nameof(MotorDimensioningStatus.OkProductAvailableInDatabase));
			OkOperatingConditions = StateSerializer.Deserialize(info, context, nameof(MotorDimensioningStatus.OkOperatingConditions));
			OkSelectedFreqConv = StateSerializer.Deserialize(info, context, nameof(MotorDimensioningStatus.OkSelectedFreqConv));
			DimensioningSpecs = new MotorDimensioningStatusDimensioningSpecs(info, context);
		}

		#region Properties

		/// <summary>
		/// The dimensioning status data for the environment.
		/// </summary>
		public MotorOrGearboxDimensioningStatusEnvironment Environment { get; }

		/// <summary>
		/// The dimensioning status data for the mains.
		/// </summary>
		public StatusMains Mains { get; }

		/// <summary>
		/// The dimensioning status data for the constraints.
		/// </summary>
		public StatusConstraints Constraints { get; }

		/// <summary>
		/// The dimensioning status data for the load motor.
		/// </summary>
		public MotorDimensioningStatusLoadMotor LoadMotor { get; }

		/// <summary>
		/// The dimensioning status data for the portfolio settings.
		/// </summary>
		public MotorDimensioningStatusPortfolioSettings PortfolioSettings { get; }

		/// <summary>
		/// The dimensioning status data for the dimensioning specs.
		/// </summary>
		public MotorDimensioningStatusDimensioningSpecs DimensioningSpecs { get; }

		/// <summary>
		/// Validation result informing if the selected product is found in database.
		/// </summary>
		public ValidationResult OkProductAvailableInDatabase { get; }

		/// <summary>
		/// Validation result informing if the inputs are valid.
		/// </summary>
		public ValidationResult OkOperatingConditions { get; }

		/// <summary>
		/// Validation result informing if the selected frequency converter is correct.
		/// </summary>
		public ValidationResult OkSelectedFreqConv { get; }

		/// <summary>
		/// Performs a deep copy clone
		/// </summary>
		public MotorDimensioningStatus Clone()
		{
			// Builds fresh group objects from their individual results, so the clone shares no
			// group instance with this one; the three standalone results are passed on as they
			// are.
			return new MotorDimensioningStatus(
				MakeMotorDimensioningStatusEnvironment(),
				MakeMotorDimensioningStatusMains(),
				MakeMotorDimensioningStatusConstraints(),
				MakeMotorDimensioningStatusLoadMotor(),
				MakeMotorDimensioningStatusPortfolioSettings(),
				MakeMotorDimensioningStatusDimensioningSpecs(),
				OkProductAvailableInDatabase,
				OkOperatingConditions,
				OkSelectedFreqConv);
		}

		#endregion Properties

		#region Private methods

		private MotorOrGearboxDimensioningStatusEnvironment MakeMotorDimensioningStatusEnvironment()
		{
			// A null group becomes one whose entries are all Ok, because each null-conditional
			// read falls back to ValidationResult.Ok; the same fallback applies in the other Make
			// methods.
			return new MotorOrGearboxDimensioningStatusEnvironment(Environment?.Ok_Altitude ?? ValidationResult.Ok,
				Environment?.Ok_AmbientTemperature ?? ValidationResult.Ok);
		}

		private StatusMains MakeMotorDimensioningStatusMains()
		{
			return new StatusMains(Mains?.Ok_Voltage_Min ?? ValidationResult.Ok,
				Mains?.Ok_Voltage_Max ?? ValidationResult.Ok,
				Mains?.Ok_Voltage_DC_Link ?? ValidationResult.Ok);
		}

		private StatusConstraints MakeMotorDimensioningStatusConstraints()
		{
			return new StatusConstraints(Constraints?.Ok_DriveSystem ?? ValidationResult.Ok);
		}

		private MotorDimensioningStatusLoadMotor MakeMotorDimensioningStatusLoadMotor()
		{
			// The arguments follow the constructor's parameter order. Every argument has the same
			// type, so a swapped pair would still compile; keep them aligned with the constructor
			// signature.
			return new MotorDimensioningStatusLoadMotor(
				LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_Mass_Inertia_Ratio ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_Static_WorkLoad_Thermal ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_Speed_Utilization ?? ValidationResult.Ok,
				LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Ok);
		}

		private MotorDimensioningStatusPortfolioSettings MakeMotorDimensioningStatusPortfolioSettings()
		{
			return new MotorDimensioningStatusPortfolioSettings(
				PortfolioSettings?.OkExplosionProtection ?? ValidationResult.Ok,
				PortfolioSettings?.OkGearboxCategory ?? ValidationResult.Ok,
				PortfolioSettings?.OkSelectedSolutions ?? ValidationResult.Ok,
				PortfolioSettings?.OkProductCertificates ?? ValidationResult.Ok,
				PortfolioSettings?.OkServiceFactorSimogearAtex1And21 ?? ValidationResult.Ok,
				PortfolioSettings?.OkMotorEncoder4Safety ?? ValidationResult.Ok);
		}

		private MotorDimensioningStatusDimensioningSpecs MakeMotorDimensioningStatusDimensioningSpecs()
		{
			// Fifteen results in constructor order; note that some property names here use OK_
			// rather than Ok_, and they are referenced exactly as spelled.
			return new MotorDimensioningStatusDimensioningSpecs(
				DimensioningSpecs?.Ok_BrakeRequired ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_EfficiencyClass ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_Frequency ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_NumberOfPoles ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_OptimizedFor ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_CoolingMethod ?? ValidationResult.Ok,
				DimensioningSpecs?.Ok_Winding ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_TemperatureClass ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_SpeedRange ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_InverterMounting ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_DaisyChainSupply ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_PulseFrequency ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_InertiaClass ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_RatedSpeed ?? ValidationResult.Ok,
				DimensioningSpecs?.OK_ControlMode ?? ValidationResult.Ok);
		}

		#endregion Private methods

		#region Ok_States

		/// <summary>
		/// Combines the same eight results as SumState plus OkProductAvailableInDatabase, so the
		/// database availability result can change Ok_Applicability but never SumState.
		/// </summary>
		public ValidationResult Ok_Applicability
		{
			get
			{
				var validationStates = new List<ValidationResult>()
				{
					Ok_Environment,
					Ok_Mains,
					Ok_Constraints,
					Ok_LoadMotor,
					Ok_PortfolioSettings,
					OkProductAvailableInDatabase,
					Ok_DimensioningSpecs,
					OkOperatingConditions,
					OkSelectedFreqConv
				};
				return validationStates.GetSumState();
			}
		}

		/// <summary>
		/// Reads only altitude, ambient temperature and the mains sum state; constraint, load,
		/// portfolio and spec results play no part, which matches what IsCalculatable reads.
		/// </summary>
		public ValidationResult Ok_Calculatable
		{
			get
			{
				var validationStates = new List<ValidationResult>()
				{
					Environment.Ok_Altitude,
					Environment.Ok_AmbientTemperature,
					Ok_Mains
				};
				return validationStates.GetSumState();
			}
		}

		/// <summary>
		/// Each group property delegates to that group's own SumState, so a new entry in a group
		/// affects these values only if that group's SumState list includes it.
		/// </summary>
		public ValidationResult Ok_Environment => Environment.SumState;

		public ValidationResult Ok_Mains => Mains.SumState;

		public ValidationResult Ok_Constraints => Constraints.SumState;

		public ValidationResult Ok_LoadMotor => LoadMotor.SumState;

		public ValidationResult Ok_PortfolioSettings => PortfolioSettings.SumState;

		public ValidationResult Ok_DimensioningSpecs => DimensioningSpecs.SumState;

		/// <summary>
		/// Covers the six group sum states plus OkOperatingConditions and OkSelectedFreqConv.
		/// </summary>
		public ValidationResult SumState
		{
			get
			{
				var validationStates = new List<ValidationResult>()
				{
					Ok_Environment,
					Ok_Mains,
					Ok_Constraints,
					Ok_LoadMotor,
					Ok_PortfolioSettings,
					Ok_DimensioningSpecs,
					OkOperatingConditions,
					OkSelectedFreqConv
				};
				return validationStates.GetSumState();
			}
		}

		#endregion Ok_States

		#region ISerializable

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A null info is rejected before any group writes into it.
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info), "serialization info is null");
			}

			// All groups write into the same info, so entry names must be unique across the groups
			// and the standalone results; SerializationInfo.AddValue throws a
			// SerializationException when a name is added twice.
			Environment.GetObjectData(info, context);
			Mains.GetObjectData(info, context);
			Constraints.GetObjectData(info, context);
			LoadMotor.GetObjectData(info, context);
			PortfolioSettings.GetObjectData(info, context);

			// Each value is stored with its runtime type under the same nameof key that the
			// deserialization constructor passes to StateSerializer.Deserialize.
			info.AddValue(nameof(MotorDimensioningStatus.OkProductAvailableInDatabase), OkProductAvailableInDatabase, OkProductAvailableInDatabase.GetType());
			info.AddValue(nameof(MotorDimensioningStatus.OkOperatingConditions), OkOperatingConditions, OkOperatingConditions.GetType());
			info.AddValue(nameof(MotorDimensioningStatus.OkSelectedFreqConv), OkSelectedFreqConv, OkSelectedFreqConv.GetType());

			DimensioningSpecs.GetObjectData(info, context);
		}

		#endregion ISerializable

		#region IEquatable

		/// <summary>
		/// Optimized implementation of equals
		/// </summary>
		public override bool Equals(object obj)
		{
			// obj is typed object, so == here compares references, and an instance equals itself
			// without any member comparison.
			if (this == obj)
			{
				return true;
			}

			// The type pattern also fails for null, so a null obj returns false here.
			if (!(obj is MotorDimensioningStatus other))
			{
				return false;
			}

			// EqualityComparer.Default treats two null groups as equal and one null group as
			// unequal, then defers to the group's Equals; for example, Mains compares its three
			// voltage results.
			if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(Environment, other.Environment))
			{
				return false;
			}

			if (!EqualityComparer<StatusMains>.Default.Equals(Mains, other.Mains))
			{
				return false;
			}

			if (!EqualityComparer<StatusConstraints>.Default.Equals(Constraints, other.Constraints))
			{
				return false;
			}

			if (!EqualityComparer<MotorDimensioningStatusLoadMotor>.Default.Equals(LoadMotor, other.LoadMotor))
			{
				return false;
			}

			if (!EqualityComparer<MotorDimensioningStatusPortfolioSettings>.Default.Equals(PortfolioSettings, other.PortfolioSettings))
			{
				return false;
			}

			if (!OkProductAvailableInDatabase.Equals(other.OkProductAvailableInDatabase))
			{
				return false;
			}

			if (!OkOperatingConditions.Equals(other.OkOperatingConditions))
			{
				return false;
			}

			if (!OkSelectedFreqConv.Equals(other.OkSelectedFreqConv))
			{
				return false;
			}

			if (!EqualityComparer<MotorDimensioningStatusDimensioningSpecs>.Default.Equals(DimensioningSpecs, other.DimensioningSpecs))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Optimized implementation of GetHashCode
		/// </summary>
		public override int GetHashCode()
		{
#pragma warning disable 675 // Works fine for this type.
			unchecked // Overflow is fine, just wrap
			{
				// Sums the group hashes, counting a null group as 0, which agrees with Equals
				// treating two null groups as equal; equal statuses therefore always produce equal
				// sums.
				int result = Environment?.GetHashCode() ?? 0;

				result += Mains?.GetHashCode() ?? 0;

				result += Constraints?.GetHashCode() ?? 0;

				result += LoadMotor?.GetHashCode() ?? 0;

				result += PortfolioSettings?.GetHashCode() ?? 0;

				// The standalone results are weighted by 10 so they contribute differently from a
				// group with the same hash. OkOperatingConditions and OkSelectedFreqConv share
				// that weight, so swapping their values gives the same hash, which Equals still
				// tells apart.
				result += OkProductAvailableInDatabase.GetHashCode() * 10;

				result += DimensioningSpecs?.GetHashCode() ?? 0;

				result += OkOperatingConditions.GetHashCode() * 10;

				result += OkSelectedFreqConv.GetHashCode() * 10;

				return result;
			}
#pragma warning restore 675
		}

		#endregion IEquatable

		#region Equatable

		/// <summary>
		/// Static counterpart of Ok_Calculatable for groups not yet placed in a status. It sums
		/// altitude, ambient temperature and the mains sum state, and
		/// StateTranslator.IsResultStateSuitable turns the combined result into a bool.
		/// statusEnvironment and statusMains must not be null.
		/// </summary>
		public static bool IsCalculatable(MotorOrGearboxDimensioningStatusEnvironment statusEnvironment, StatusMains statusMains, StatusConstraints statusConstraints)
		{
			var validationStates = new List<ValidationResult>()
			{
				statusEnvironment.Ok_Altitude,
				statusEnvironment.Ok_AmbientTemperature,
				statusMains.SumState
			};
			bool isCalculatable = StateTranslator.IsResultStateSuitable(validationStates.GetSumState());
			return isCalculatable;
		}

		#endregion Equatable
	}
}

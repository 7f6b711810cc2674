namespace Shared.Motor.DomainServices.Checks
{
	using Shared.Common.DomainModel.Commons;
	using Shared.Common.DomainModel.Commons.DriveCliq;
	using Shared.Common.DomainModel.Commons.Enums;
	using Shared.Motor.DomainServices.Interfaces.Database;
	using Shared.Motor.DomainServices.MotorCalculations;

	/// <summary>
	/// Provides the motor encoder safety functional checks.
	/// </summary>
	public class MotorEncoderSafetyChecks : IMotorEncoderSafetyChecks
	{
		/// <summary>
		/// Gets the database adapter for motors is there is one available.
		/// </summary>
		private IDBAdapterForMotors DbAdapterForMotor { get; }

		/// <summary>
		/// Gets the motor order number with short options for easier comparison.
		/// </summary>
		private string MotorOrderNumber { get; }

		/// <summary>
		/// Gets the Safety Actual Value Sensing.
		/// </summary>
		private SafetyActualValueSensing SafetyActualValueSensing { get; }

		/// <summary>
		/// Gets the Safety Integrity Level.
		/// </summary>
		private SILLevel SafetyIntegrityLevel { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorEncoderSafetyChecks"/> class.
		/// </summary>
		/// <remarks>The class will function very rudimentary if this constructor is used.</remarks>
		public MotorEncoderSafetyChecks()
		{
			// With no database adapter or order number, CheckMotorEncoder4Safety always returns
			// Undefined for instances built this way.
			this.DbAdapterForMotor = null;
			this.MotorOrderNumber = null;
			this.SafetyActualValueSensing = SafetyActualValueSensing.None;
			// SIL2 is the default integrity level, which accepts SIL2 and SIL3 encoders.
			this.SafetyIntegrityLevel = SILLevel.SIL2;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorEncoderSafetyChecks"/> class.
		/// </summary>
		/// <param name="dbAdapterForMotor">Adapter to the needed database entries that were necessary for the WPF application.</param>
		/// <param name="motorOrderNumber">The motor order number with short options for easier comparison.</param>
		/// <param name="safetyActualValueSensing">The Safety Actual Value Sensing.</param>
		/// <param name="safetyIntegrityLevel">The Safety Integrity Level.</param>
		public MotorEncoderSafetyChecks(IDBAdapterForMotors dbAdapterForMotor, string motorOrderNumber, SafetyActualValueSensing safetyActualValueSensing, SILLevel safetyIntegrityLevel)
		{
			this.DbAdapterForMotor = dbAdapterForMotor;
			this.MotorOrderNumber = motorOrderNumber;
			this.SafetyActualValueSensing = safetyActualValueSensing;
			this.SafetyIntegrityLevel = safetyIntegrityLevel;
		}

		/// <inheritdoc />
		public ValidationResult CheckMotorEncoder4Safety()
		{
			// Irrelevant rather than Error whenever the input is incomplete or safety sensing is
			// not requested, so missing data never reports a fault.
			if (string.IsNullOrEmpty(this.MotorOrderNumber))
			{
				return ValidationResult.Irrelevant;
			}

			if (this.SafetyActualValueSensing == SafetyActualValueSensing.None)
			{
				return ValidationResult.Irrelevant;
			}

			if (this.SafetyActualValueSensing == SafetyActualValueSensing.WithoutEncoder)
			{
				return ValidationResult.Irrelevant;
			}

			(string orderNumber, string shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(this.MotorOrderNumber);
			// The order number is split into base number and short options before the lookup; a
			// null adapter gives null data and therefore Irrelevant.
			MotorEncoderData motorEncoderData = this.DbAdapterForMotor?.GetMotorEncoderData(orderNumber, shortOptions);

			if (motorEncoderData == null)
			{
				return ValidationResult.Irrelevant;
			}

			// Sensing-type and SIL mismatches fail before the encoder type is looked at, so an
			// unknown encoder type can only lead to a warning on an otherwise suitable encoder.
			if (!IsEncoderFitting2SafetySensing(this.SafetyActualValueSensing, motorEncoderData.IsSingleEncoderSystem, motorEncoderData.IsDoubleEncoderSystem))
			{
				return ValidationResult.Error;
			}

			if (!IsEncoderFitting2SilLevel(this.SafetyIntegrityLevel, motorEncoderData.SafetyIntegratedLevel))
			{
				return ValidationResult.Error;
			}

			if (motorEncoderData.EncoderType == EncoderType.Unknown)
			{
				return ValidationResult.Warning;
			}

			return ValidationResult.Ok;
		}

		/// <summary>
		/// Only Onebase and Twobase impose a requirement; every other sensing value is accepted.
		/// </summary>
		internal static bool IsEncoderFitting2SafetySensing(SafetyActualValueSensing safetyValueSensing, bool encoderIsSingleEncoderSystem, bool encoderIsDoubleEncoderSystem)
		{
			if (safetyValueSensing == SafetyActualValueSensing.SingleEncoderSystem)
			{
				return encoderIsSingleEncoderSystem;
			}

			if (safetyValueSensing == SafetyActualValueSensing.DoubleEncoderSystem)
			{
				return encoderIsDoubleEncoderSystem;
			}

			// Values other than Onebase and Twobase are accepted here; Undefined and No never
			// reach this point from CheckMotorEncoder4Safety.
			return true;
		}

		/// <summary>
		/// The encoder must meet or exceed the required level: SIL2 accepts SIL2 or SIL3, SIL3
		/// accepts only SIL3.
		/// </summary>
		internal static bool IsEncoderFitting2SilLevel(SILLevel safetyIntegrityLevel, SILLevel encoderSilLevel)
		{
			switch (safetyIntegrityLevel)
			{
				case SILLevel.SIL2:
					return encoderSilLevel == SILLevel.SIL2 || encoderSilLevel == SILLevel.SIL3;
				case SILLevel.SIL3:
					return encoderSilLevel == SILLevel.SIL3;
			}

			// Any other required level, for example none, imposes no restriction on the encoder.
			return true;
		}
	}
}

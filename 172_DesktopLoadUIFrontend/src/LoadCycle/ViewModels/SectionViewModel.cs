/*
 * View model for one load-cycle table row. It holds nullable values per column, a significance
 * byte per editable field and an accelerate-progress text id. DataAnnotations attributes route
 * validation to the static rules, which delegate limit checks to the LimitProvider of the row
 * being validated. A row is built from a LoadSegment (NaN becomes null and speeds are scaled by
 * 60), from a section number with defaults, or blank. Errors are only reported once at least one
 * of six key fields has a value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using Desktop.Common.UI.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
	public class SectionViewModel : ValidatableBase
	{
		private int? _sectionNumber;
		private double? _duration;
		private double? _startSpeed;
		private double? _endSpeed;
		private double? _startTorque;
		private double? _endTorque;
		private double? _startTorqueStatic;
		private double? _endTorqueStatic;
		private double? _startAcceleration;
		private double? _endAcceleration;
		private bool _startAccelDisable;
		private bool _endAccelDisable;
		private bool _holderBreak;
		private PauseType _pauseType;
		private bool _holderBreakEnabled;
		private double? _maxInertia;
		private string _accelerateProgress;
		private double? _speedLimit;
		private double? _accelerationLimit;
		/// <summary>
		/// These stay 0 unless the section-number constructor sets them to 3 or SetSignificance
		/// copies them in.
		/// </summary>
		private byte _durationSignificance;
		private byte _endSpeedSignificance;
		private byte _startTorqueSignificance;
		private byte _endTorqueSignificance;
		private byte _startAccelerationSignificance;
		private byte _endAccelerationSignificance;
		private byte _massInertiaSignificance;

		/// <summary>
		/// The static rules read this from the row under validation. ValidateLimit and the required
		/// check in AccelerationValidation treat a null provider as success.
		/// </summary>
		public LimitProvider LimitProvider { get; set; }

		/// <summary>
		/// RangeAttribute counts null as valid, so only values below 1 fail.
		/// </summary>
		[Range(1, int.MaxValue)]
		public int? SectionNumber
		{
			get { return _sectionNumber; }
			set { SetProperty(ref _sectionNumber, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_Duration")]
		[CustomValidation(typeof(SectionViewModel), "ValidateLimit")]
		public double? Duration
		{
			get { return _duration; }
			set { SetProperty(ref _duration, value); }
		}

		[CustomValidation(typeof(SectionViewModel), "SpeedValidation")]
		public double? StartSpeed
		{
			get { return _startSpeed; }
			set { SetProperty(ref _startSpeed, value); }
		}

		/// <summary>
		/// Two rules apply here: the speed maximum check and the generic limit check.
		/// </summary>
		[Display(Name = "ID_LoadCycle_Table_EndSpeed")]
		[CustomValidation(typeof(SectionViewModel), "SpeedValidation")]
		[CustomValidation(typeof(SectionViewModel), "ValidateLimit")]
		public double? EndSpeed
		{
			get { return _endSpeed; }
			set { SetProperty(ref _endSpeed, value); }
		}

		public double? StartTorque
		{
			get { return _startTorque; }
			set { SetProperty(ref _startTorque, value); }
		}

		public double? EndTorque
		{
			get { return _endTorque; }
			set { SetProperty(ref _endTorque, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_StaticStartTorque")]
		[CustomValidation(typeof(SectionViewModel), "ValidateLimit")]
		public double? StartTorqueStatic
		{
			get { return _startTorqueStatic; }
			set { SetProperty(ref _startTorqueStatic, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_StaticEndTorque")]
		[CustomValidation(typeof(SectionViewModel), "ValidateLimit")]
		public double? EndTorqueStatic
		{
			get { return _endTorqueStatic; }
			set { SetProperty(ref _endTorqueStatic, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_StartAcceleration")]
		[CustomValidation(typeof(SectionViewModel), "AccelerationValidation")]
		public double? StartAcceleration
		{
			get { return _startAcceleration; }
			set { SetProperty(ref _startAcceleration, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_EndAcceleration")]
		[CustomValidation(typeof(SectionViewModel), "AccelerationValidation")]
		public double? EndAcceleration
		{
			get { return _endAcceleration; }
			set { SetProperty(ref _endAcceleration, value); }
		}

		public bool StartAccelDisable
		{
			get { return _startAccelDisable; }
			set { SetProperty(ref _startAccelDisable, value); }
		}

		public bool EndAccelDisable
		{
			get { return _endAccelDisable; }
			set { SetProperty(ref _endAccelDisable, value); }
		}

		public bool HolderBreak
		{
			get { return _holderBreak; }
			set { SetProperty(ref _holderBreak, value); }
		}

		public bool HolderBreakEnabled
		{
			get { return _holderBreakEnabled; }
			// Clearing the flag first forces HolderBreak to false, so a disabled brake cannot stay
			// checked. HolderBreak's notification fires before this property's own.
			set
			{
				if (!value)
				{
					HolderBreak = false;
				}

				SetProperty(ref _holderBreakEnabled, value);
			}
		}

		public PauseType PauseType
		{
			get { return _pauseType; }
			set { SetProperty(ref _pauseType, value); }
		}

		[Display(Name = "ID_LoadCycle_Table_MassInertia")]
		[CustomValidation(typeof(SectionViewModel), "ValidateLimit")]
		public double? MaxInertia
		{
			get { return _maxInertia; }
			set { SetProperty(ref _maxInertia, value); }
		}

		public string AccelerateProgress
		{
			get { return _accelerateProgress; }
			set { SetProperty(ref _accelerateProgress, value); }
		}

		public double? SpeedLimit
		{
			get { return _speedLimit; }
			set { SetProperty(ref _speedLimit, value); }
		}

		public double? AccelerationLimit
		{
			get { return _accelerationLimit; }
			set { SetProperty(ref _accelerationLimit, value); }
		}

		public byte DurationSignificance
		{
			get { return _durationSignificance; }
			set { SetProperty(ref _durationSignificance, value); }
		}

		public byte EndSpeedSignificance
		{
			get { return _endSpeedSignificance; }
			set { SetProperty(ref _endSpeedSignificance, value); }
		}

		public byte StartTorqueSignificance
		{
			get { return _startTorqueSignificance; }
			set { SetProperty(ref _startTorqueSignificance, value); }
		}

		public byte EndTorqueSignificance
		{
			get { return _endTorqueSignificance; }
			set { SetProperty(ref _endTorqueSignificance, value); }
		}

		public byte StartAccelerationSignificance
		{
			get { return _startAccelerationSignificance; }
			set { SetProperty(ref _startAccelerationSignificance, value); }
		}

		public byte EndAccelerationSignificance
		{
			get { return _endAccelerationSignificance; }
			set { SetProperty(ref _endAccelerationSignificance, value); }
		}

		public byte MassInertiaSignificance
		{
			get { return _massInertiaSignificance; }
			set { SetProperty(ref _massInertiaSignificance, value); }
		}

		/// <summary>
		/// Goes through the setters so each of the seven significances raises its own change
		/// notification.
		/// </summary>
		internal void SetSignificance(LoadCycleEditorSegmentSignificance significance)
		{
			DurationSignificance = significance.DurationSignificance;
			EndSpeedSignificance = significance.EndSpeedSignificance;
			StartTorqueSignificance = significance.StartTorqueSignificance;
			EndTorqueSignificance = significance.EndTorqueSignificance;
			StartAccelerationSignificance = significance.StartAccelerationSignificance;
			EndAccelerationSignificance = significance.EndAccelerationSignificance;
			MassInertiaSignificance = significance.MassInertiaSignificance;
		}

		#region Properties

		/// <summary>
		/// True when at least one of these six has a value. StartSpeed, StartTorque, EndTorque and
		/// EndAcceleration are not counted, so a row with only StartSpeed set gives false.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return Duration != null ||
				       EndSpeed != null ||
				       StartTorqueStatic != null ||
				       EndTorqueStatic != null ||
				       MaxInertia != null ||
				       StartAcceleration != null;
			}
		}

		public override bool HasErrors
		{
			// Hides base errors on rows with none of the six key fields set, so a blank row never
			// reports errors.
			get { return base.HasErrors && IsValid; }
		}

		public bool HasDurationError
		{
			// Equal to HasErrors, which already includes IsValid.
			get { return HasErrors && IsValid; }
		}

		/// <summary>
		/// HasDurationError is computed and has no setter to raise notifications, so callers must
		/// call this when its inputs change.
		/// </summary>
		public void NotifyDurationErrorChange()
		{
			OnPropertyChanged(() => HasDurationError);
		}

		#endregion

		#region ValidationRules

		/// <summary>
		/// The checked value is not used. With no SpeedLimit any speed passes; otherwise the
		/// provider checks the maximum for the property named in the context.
		/// </summary>
		public static ValidationResult SpeedValidation(object obj,
			ValidationContext context)
		{
			var instance = (SectionViewModel)context.ObjectInstance;
			if (instance.SpeedLimit == null)
			{
				return ValidationResult.Success;
			}

			return instance.LimitProvider.ValidateMaximumExceed(context);
		}

		/// <summary>
		/// The required check runs first, and only when a provider exists. Its failure is returned
		/// as is. The maximum check runs only when AccelerationLimit is set.
		/// </summary>
		public static ValidationResult AccelerationValidation(double? doubleValue, ValidationContext context)
		{
			var instance = (SectionViewModel)context.ObjectInstance;

			var required = instance.LimitProvider?.ValidateRequired(doubleValue, context) ??
				ValidationResult.Success;

			// ValidationResult.Success is null, so any non-null result is a failure.
			if (required != ValidationResult.Success)
			{
				return required;
			}

			if (instance.AccelerationLimit == null)
			{
				return ValidationResult.Success;
			}

			return instance.LimitProvider.ValidateMaximumExceed(context);
		}

		/// <summary>
		/// The provider builds a limit context for this property and value. With no provider, or a
		/// null context, the value passes. A required field must pass the required check before the
		/// limit itself is checked.
		/// </summary>
		public static ValidationResult ValidateLimit(double? doubleValue,
			ValidationContext context)
		{
			var instance = (SectionViewModel)context.ObjectInstance;
			var limitContext = instance.LimitProvider?.GetLimitValidationContext(context, doubleValue);

			var validationResult = ValidationResult.Success;

			if (limitContext != null)
			{
				validationResult = limitContext.IsRequired ?
					instance.LimitProvider.ValidateRequired(doubleValue, context) :
					ValidationResult.Success;

				if (validationResult == ValidationResult.Success)
				{
					validationResult = instance.LimitProvider.ValidateLimit(limitContext);
				}
			}

			return validationResult;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// A NaN in the segment means no value. Null leaves the cell empty and keeps the field out
		/// of IsValid.
		/// </summary>
		private double? ConvertIfNaNtoNull(double d)
		{
			return double.IsNaN(d) ? (double?)null : d;
		}

		/// <summary>
		/// Maps the progress type to a text id. unknown and any unlisted value both map to the
		/// Unknown id.
		/// </summary>
		private string GetAccelerateProgressTypeTextId(AccelerateProgressType type)
		{
			switch (type)
			{
				case AccelerateProgressType.constant:
					return "ID_LoadCycle_AccelerationType_Constant";
				case AccelerateProgressType.linear:
					return "ID_LoadCycle_AccelerationType_Linear";
				case AccelerateProgressType.square:
					return "ID_LoadCycle_AccelerationType_Square";
				case AccelerateProgressType.unknown:
				default:
					return "ID_LoadCycle_AccelerationType_Unknown";
			}
		}

		#endregion

		#region Constructors

		public SectionViewModel(LoadSegment segment, int sectionNumber, bool shouldValidate = true)
		{
			// Set before any property assignment so the setters below already see it. The
			// read-only table passes false.
			RaiseValidationPropertyChange = shouldValidate;

			// AccelRun is a long compared with the cast enum values. A value matching none of them
			// leaves AccelerateProgress null.
			switch (segment.AccelRun)
			{
				case (long)AccelerateProgressType.constant:
					AccelerateProgress = GetAccelerateProgressTypeTextId(AccelerateProgressType.constant);
					break;
				case (long)AccelerateProgressType.linear:
					AccelerateProgress = GetAccelerateProgressTypeTextId(AccelerateProgressType.linear);
					break;
				case (long)AccelerateProgressType.square:
					AccelerateProgress = GetAccelerateProgressTypeTextId(AccelerateProgressType.square);
					break;
				case (long)AccelerateProgressType.unknown:
					AccelerateProgress = GetAccelerateProgressTypeTextId(AccelerateProgressType.unknown);
					break;
			}

			SectionNumber = sectionNumber;
			Duration = ConvertIfNaNtoNull(segment.Duration);
			// Segment speeds are multiplied by 60, so 25 becomes 1500. NaN times 60 stays NaN and
			// still becomes null.
			StartSpeed = ConvertIfNaNtoNull(segment.StartSpeed * 60.0);
			EndSpeed = ConvertIfNaNtoNull(segment.EndSpeed * 60.0);

			StartTorque = ConvertIfNaNtoNull(segment.StartEffect);
			EndTorque = ConvertIfNaNtoNull(segment.EndEffect);
			StartTorqueStatic = ConvertIfNaNtoNull(segment.StartEffectStatic);
			EndTorqueStatic = ConvertIfNaNtoNull(segment.EndEffectStatic);

			StartAcceleration = ConvertIfNaNtoNull(segment.StartAcceleration);
			EndAcceleration = ConvertIfNaNtoNull(segment.EndAcceleration);

			// Must be set before HolderBreakEnabled. For example, with StartSpeed 0 and EndSpeed
			// 10 the brake is disabled and this value is reset to false.
			HolderBreak = segment.Brake;

			MaxInertia = ConvertIfNaNtoNull(segment.MaxInertia);
			// A null speed does not equal 0.0, so a row with missing speeds has the brake
			// disabled.
			HolderBreakEnabled = StartSpeed == 0.0 && EndSpeed == 0.0;
		}

		/// <summary>
		/// Starts a new editable row with constant progress and significance 3 for all seven
		/// fields. The fields are written directly, so no notifications fire, and
		/// RaiseValidationPropertyChange keeps its default.
		/// </summary>
		public SectionViewModel(int sectionNumber)
		{
			SectionNumber = sectionNumber;
			AccelerateProgress = GetAccelerateProgressTypeTextId(AccelerateProgressType.constant);
			_durationSignificance = 3;
			_endSpeedSignificance = 3;
			_startTorqueSignificance = 3;
			_endTorqueSignificance = 3;
			_startAccelerationSignificance = 3;
			_endAccelerationSignificance = 3;
			_massInertiaSignificance = 3;
		}

		/// <summary>
		/// Blank placeholder row with SectionNumber null and every value unset. The read-only table
		/// uses it when there are no segments. IsValid is false here, so it never reports errors.
		/// </summary>
		public SectionViewModel() { }

		#endregion
	}
}

/*
 * Converts loaded motion-profile objects into their Persisted counterparts through ToPersisted
 * extension methods that call one another. MotionProfile.ToPersisted maps each movement with
 * ConvertAll, each movement maps its EditableString, PinableDouble and PinableBool properties
 * through the overloads here, and ModelType, PauseType and RoundingType values go through
 * LoadCyclePersistenceMapper4Migration.ConvertEnum. Reference-typed inputs are checked with
 * ArgumentNullException.ThrowIfNull, so one null property anywhere in a profile aborts the whole
 * conversion.
 */
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
	public static class MotionProfilePersistenceMapper4Migration
	{
		/// <summary>
		/// Carries only Value and IsEditable across into a newly created object.
		/// </summary>
		public static PersistedEditableString ToPersisted(this EditableString source)
		{
			ArgumentNullException.ThrowIfNull(source);
			return new PersistedEditableString
			{
				Value = source.Value,
				IsEditable = source.IsEditable,
			};
		}

		public static PersistedPinableBool ToPersisted(this PinableBool source)
		{
			ArgumentNullException.ThrowIfNull(source);
			return new PersistedPinableBool
			{
				Value = source.Value,
				IsEditable = source.IsEditable,
			};
		}

		/// <summary>
		/// Copies each value and flag one to one and hands ValidationProperty to
		/// LoadCyclePersistenceMapper4Migration.ToPersisted, called in static form rather than as
		/// an extension.
		/// </summary>
		public static PersistedPinableDouble ToPersisted(this PinableDouble source)
		{
			ArgumentNullException.ThrowIfNull(source);
			return new PersistedPinableDouble
			{
				Value = source.Value,
				AttainedValue = source.AttainedValue,
				IsAttainedValueAccepted = source.IsAttainedValueAccepted,
				IsEditable = source.IsEditable,
				IsPinVisible = source.IsPinVisible,
				IsValid = source.IsValid,
				IsEdited = source.IsEdited,
				Significance = source.Significance,
				ValidationProperty =
					LoadCyclePersistenceMapper4Migration.ToPersisted(source.ValidationProperty)
			};
		}

		/// <summary>
		/// Picked by overload resolution on the static type ModelType; the translation itself lives
		/// in the shared ConvertEnum helper.
		/// </summary>
		public static PersistedModelType ToPersisted(this ModelType source)
		{
			return LoadCyclePersistenceMapper4Migration.ConvertEnum<ModelType, PersistedModelType>(source);
		}

		public static PersistedMotionProfile ToPersisted(this MotionProfile source)
		{
			ArgumentNullException.ThrowIfNull(source);
			// ConvertAll is called directly on Movements, so a null list raises
			// NullReferenceException, an empty list yields an empty persisted list, and otherwise
			// the movement order is kept.
			return new PersistedMotionProfile
			{
				Movements =
					source.Movements.ConvertAll<PersistedMotionProfileMovement>(m => m.ToPersisted()),
				IsValid = source.IsValid,
				IsValidated = source.IsValidated,
				IsDecelerationVisible = source.IsDecelerationVisible,
				ModelType = source.ModelType.ToPersisted()
			};
		}

		/// <summary>
		/// Only the properties assigned below reach the persisted movement; a property added to
		/// MotionProfileMovement is dropped unless it is also mapped here.
		/// </summary>
		public static PersistedMotionProfileMovement ToPersisted(this MotionProfileMovement source)
		{
			ArgumentNullException.ThrowIfNull(source);
			return new PersistedMotionProfileMovement
			{
				Key = source.Key,
				Acceleration = source.Acceleration.ToPersisted(),
				AdditionalAngle = source.AdditionalAngle.ToPersisted(),
				AdditionalForce = source.AdditionalForce.ToPersisted(),
				AdditionalMass = source.AdditionalMass.ToPersisted(),
				AdditionalInertia = source.AdditionalInertia.ToPersisted(),
				AdditionalTorque = source.AdditionalTorque.ToPersisted(),
				Deceleration = source.Deceleration.ToPersisted(),
				Distance = source.Distance.ToPersisted(),
				Duration = source.Duration.ToPersisted(),
				Index = source.Index,
				IsBackWard = source.IsBackWard.ToPersisted(),
				IsMotionDirectionValid = source.IsMotionDirectionValid,
				IsProfileSelectorValid = source.IsProfileSelectorValid,
				IsValid = source.IsValid,
				Jerk = source.Jerk.ToPersisted(),
				MaxVelocity = source.MaxVelocity.ToPersisted(),
				Name = source.Name.ToPersisted(),
				PauseTime = source.PauseTime.ToPersisted(),
				PauseType = source.PauseType.ToPersisted(),
				PolarAngle = source.PolarAngle.ToPersisted(),
				PolarDistance = source.PolarDistance.ToPersisted(),
				RecalculationNeedsInCaseOfJerk = source.RecalculationNeedsInCaseOfJerk,
				ResultingAngle = source.ResultingAngle,
				RoundingTime = source.RoundingTime.ToPersisted(),
				RoundingType = source.RoundingType.ToPersisted(),
				Stepwise = source.Stepwise.ToPersisted(),
				SumOfPins = source.SumOfPins,
				Trapezoid = source.Trapezoid.ToPersisted(),
				Triangle = source.Triangle.ToPersisted(),
			};
		}

		/// <summary>
		/// Uses the same ConvertEnum helper as the ModelType and RoundingType overloads.
		/// </summary>
		public static PersistedPauseType ToPersisted(this PauseType source)
		{
			return LoadCyclePersistenceMapper4Migration.ConvertEnum<PauseType, PersistedPauseType>(
				source);
		}

		public static PersistedRoundingType ToPersisted(this RoundingType source)
		{
			return LoadCyclePersistenceMapper4Migration.ConvertEnum<RoundingType, PersistedRoundingType>(source);
		}
	}
}

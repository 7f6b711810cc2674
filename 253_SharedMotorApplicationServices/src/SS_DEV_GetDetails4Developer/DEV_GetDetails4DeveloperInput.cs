/*
 * Bundles the six inputs for a developer-details request (the product data id, ambient conditions,
 * dimensioning specifications, motor solution, converter data provider and axis data) into one
 * unchanging object. Instances can be compared by value and hashed, with Equals and GetHashCode
 * reading the same six properties.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;

/// <summary>
/// Input class for <see cref="DEV_GetDetails4DeveloperInput"/>
/// </summary>
public class DEV_GetDetails4DeveloperInput : EqualityComparerBase<DEV_GetDetails4DeveloperInput>, ICloneable<DEV_GetDetails4DeveloperInput>
{
	/// <summary>
	/// All properties are get-only and are set only in the constructor, so an instance never
	/// changes which objects it refers to.
	/// </summary>
	public MotorProductDataId DataId { get; }
	public AmbientConditionsMotor AmbientConditions { get; }
	public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }
	public MotorSolution MotorSolution { get; }
	public IConverterDataProvider ConverterDataProvider { get; }
	public IAxisDataForMotors AxisDataForMotors { get; }

	public DEV_GetDetails4DeveloperInput(
		MotorProductDataId dataId,
		AmbientConditionsMotor motorAmbientConditions,
		MotorDimensioningSpecifications motorDimensioningSpecifications,
		MotorSolution motorSolution,
		IConverterDataProvider converterDataProvider,
		IAxisDataForMotors axisDataForMotors
		)
	{
		DataId = dataId;
		AmbientConditions = motorAmbientConditions;
		MotorDimensioningSpecifications = motorDimensioningSpecifications;
		MotorSolution = motorSolution;
		ConverterDataProvider = converterDataProvider;
		AxisDataForMotors = axisDataForMotors;
	}

	/// <inheritdoc/>
	public DEV_GetDetails4DeveloperInput Clone()
	{
		// Gives back the same instance, not a copy. Callers therefore share the referenced
		// objects, and any change made inside those objects is seen through both handles.
		return this;
	}

	/// <inheritdoc/>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		if (obj is not DEV_GetDetails4DeveloperInput other)
		{
			return false;
		}
		// EqualityComparer.Default is null-safe and uses each type's own Equals. For the provider
		// interfaces, that means reference equality unless the implementing class overrides
		// Equals.
		if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId)) 
		{
			return false;
		}
		if (!EqualityComparer<AmbientConditionsMotor>.Default.Equals(AmbientConditions, other.AmbientConditions))
		{
			return false;
		}
		if (!EqualityComparer<MotorDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, other.MotorDimensioningSpecifications))
		{
			return false;
		}
		// MotorSolution is compared with the != operator. The operator that type defines decides
		// the result, and reference equality decides it if the type defines none.
		if (MotorSolution != other.MotorSolution)
		{
			return false;
		}
		if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
		{
			return false;
		}
		if (!EqualityComparer<IAxisDataForMotors>.Default.Equals(AxisDataForMotors, other.AxisDataForMotors))
		{
			return false;
		}
		return true;
	}

	/// <inheritdoc/>
	public override int GetHashCode()
		=> System.HashCode.Combine(
			DataId,
			AmbientConditions,
			MotorDimensioningSpecifications,
			MotorSolution,
			ConverterDataProvider,
			AxisDataForMotors);
}

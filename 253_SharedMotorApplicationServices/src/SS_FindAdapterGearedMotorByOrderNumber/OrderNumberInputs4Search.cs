/*
 * Holds the motor and gearbox order numbers, each with its list of short options, as the search
 * input for finding an adapter geared motor. Value equality compares the option lists through
 * their contents rather than their list references.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;

public class OrderNumberInputs4Search : EqualityComparerBase<OrderNumberInputs4Search>, ICloneable<OrderNumberInputs4Search>
{
	/// <summary>
	/// The short option lists are stored as passed in, so changes the caller makes to those lists
	/// later are seen here.
	/// </summary>
	public string Motor { get; }  // OrderNumber
	public IList<string> MotorShortOptions { get; }  // OrderNumber-Options (short)
	public string Gearbox { get; }    // OrderNumber
	public IList<string> GearboxShortOptions { get; }  // OrderNumber-Options (short)

	public OrderNumberInputs4Search(
		string motor,
		IList<string> motorShortOptions,
		string gearbox,
		IList<string> gearboxShortOptions)
	{
		Motor = motor;  // OrderNumber
		MotorShortOptions = motorShortOptions;  // OrderNumber-Options (short)
		Gearbox = gearbox;    // OrderNumber
		GearboxShortOptions = gearboxShortOptions;  // OrderNumber-Options (short)
	}

	/// <inheritdoc/>
	public OrderNumberInputs4Search Clone()
	{
		// The new instance gets the same list objects as the source, so the clone and the source
		// share their option lists.
		return new OrderNumberInputs4Search(
			motor: Motor,
			motorShortOptions: MotorShortOptions,
			gearbox: Gearbox,
			gearboxShortOptions: GearboxShortOptions);
	}

	/// <inheritdoc/>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		if (obj is not OrderNumberInputs4Search other)
		{
			return false;
		}
		// object.Equals with two arguments returns true when both are null, false when only one is
		// null, and otherwise the result of string equality.
		if (!object.Equals(Motor, other.Motor))
		{
			return false;
		}
		// The option lists are compared with SequenceEqualSafe and hashed with
		// GetEnumerableHashCode. Two separate lists with the same contents are matched this way.
		if (!MotorShortOptions.SequenceEqualSafe(other.MotorShortOptions))
		{
			return false;
		}
		if (!object.Equals(Gearbox, other.Gearbox))
		{
			return false;
		}
		if (!GearboxShortOptions.SequenceEqualSafe(other.GearboxShortOptions))
		{
			return false;
		}
		return true;
	}

	/// <inheritdoc/>
	public override int GetHashCode()
	{
		return System.HashCode.Combine(
			Motor,
			MotorShortOptions.GetEnumerableHashCode(),
			Gearbox,
			GearboxShortOptions.GetEnumerableHashCode());
	}
}

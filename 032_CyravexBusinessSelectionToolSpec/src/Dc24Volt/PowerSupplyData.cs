/*
 * Holds one power supply's device type, Mlfb, input voltage type, output current and output
 * voltage range; sorting uses output current alone, while equality and hashing use all six
 * properties.
 */
using System;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.Dc24Volt
{
	public class PowerSupplyData : IComparable
	{
		/// <summary>
		/// Only DeviceType and Mlfb get defaults here; the other properties keep their type
		/// defaults until set.
		/// </summary>
		public PowerSupplyData()
		{
			DeviceType = "PowerSupply";
			Mlfb = "TST_0000012";
		}

		public string DeviceType
		{
			get;
			set;
		}

		public InputVoltageType InputVoltageType
		{
			get;
			set;
		}

		public string Mlfb
		{
			get;
			set;
		}

		public double OutputCurrent
		{
			get;
			set;
		}

		public ValueWithUnit OutputVoltageMin
		{
			get;
			set;
		}

		public ValueWithUnit OutputVoltageMax
		{
			get;
			set;
		}

		/// <summary>
		/// Orders by OutputCurrent alone, so supplies with equal current compare as 0 even when
		/// Equals is false; null or any other type returns -1.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!(obj is PowerSupplyData))
			{
				return -1;
			}

			if (OutputCurrent > ((PowerSupplyData)obj).OutputCurrent)
			{
				return 1;
			}

			if (OutputCurrent < ((PowerSupplyData)obj).OutputCurrent)
			{
				return -1;
			}

			return 0;
		}

		protected bool Equals(PowerSupplyData other)
		{
			return string.Equals(DeviceType, other.DeviceType) && InputVoltageType.Equals(other.InputVoltageType) && object.Equals(OutputVoltageMin, other.OutputVoltageMin) && object.Equals(OutputVoltageMax, other.OutputVoltageMax) && string.Equals(Mlfb, other.Mlfb) && OutputCurrent.Equals(other.OutputCurrent);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires the exact runtime type, so a derived instance never equals a base one.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((PowerSupplyData)obj);
		}

		public override int GetHashCode()
		{
			// Combines the same fields Equals checks with multiply-by-397 and XOR, counting null
			// references as 0.
			return (((((DeviceType != null ? DeviceType.GetHashCode() : 0) * 397 ^ InputVoltageType.GetHashCode()) * 397 ^ (Mlfb != null ? Mlfb.GetHashCode() : 0)) * 397 ^ OutputCurrent.GetHashCode()) * 397 ^
				(OutputVoltageMin != null ? OutputVoltageMin.GetHashCode() : 0)) * 397 ^
				(OutputVoltageMax != null ? OutputVoltageMax.GetHashCode() : 0);
		}
	}
}

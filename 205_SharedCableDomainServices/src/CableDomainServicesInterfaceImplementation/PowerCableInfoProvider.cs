/*
 * Holds a snapshot of a power-cable choice: whether the connection is dimensioned, whether a cable
 * is selected, its length and its order number. It answers queries about that choice, and only the
 * resistance query goes to the cable database, through the adapter given at construction. Clone
 * builds a new provider from the same stored values and shares the adapter. Equality and hashing
 * use the four stored values and leave the adapter out.
 */
using System;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
	public class PowerCableInfoProvider : EqualityComparerBase<PowerCableInfoProvider>, IPowerCableInfoProvider, ICloneable<IPowerCableInfoProvider>
	{
		private readonly bool _isPowerConnectionDimensioned;
		private readonly bool _isPowerCableSelected;
		private readonly SZDouble? _powerCableLength;
		private readonly string _selectedPowerBaseCableOrderNumber;

		private readonly IDBAdapterForCables _dbAdapterForCables;

		public PowerCableInfoProvider(bool isPowerConnectionDimensioned, bool isPowerCableSelected, SZDouble? powerCableLength, string selectedPowerBaseCableOrderNumber, IDBAdapterForCables dbAdapterForCables)
		{
			_isPowerConnectionDimensioned = isPowerConnectionDimensioned;
			_isPowerCableSelected = isPowerCableSelected;
			_powerCableLength = powerCableLength;
			//Wir sortieren die Horte aus damit sie bei einem Vor-Vergleich mit der DB nicht stören
			_selectedPowerBaseCableOrderNumber = ArticleWithQuantity.RemoveHyphens(selectedPowerBaseCableOrderNumber);
			_dbAdapterForCables = dbAdapterForCables;
		}

		public bool IsPowerConnectionDimensioned()
		{
			return _isPowerConnectionDimensioned;
		}

		public bool IsPowerCableSelected()
		{
			return _isPowerCableSelected;
		}

		public SZDouble? GetPowerCableLength()
		{
			return _powerCableLength;
		}

		public SZDouble? GetResistancePerMeter()
		{
			// Null means no cable is chosen, which is distinct from the zero returned below when
			// the order number has no database entry.
			if (!IsPowerCableSelected()) return null;

			// The lookup uses the hyphen-free order number stored by the constructor.
			BasePowerCable basePowerCable = _dbAdapterForCables.GetBasePowerCableFromOrderNumber(_selectedPowerBaseCableOrderNumber);
			if (basePowerCable == null)
				return new SZDouble(0.0);

			return basePowerCable.ResistancePerMeter;
		}

		/// <summary>
		/// The stored order number is passed back through the constructor, so it goes through
		/// RemoveHyphens again.
		/// </summary>
		public IPowerCableInfoProvider Clone()
		{
			return new PowerCableInfoProvider(_isPowerConnectionDimensioned, _isPowerCableSelected, _powerCableLength, _selectedPowerBaseCableOrderNumber, _dbAdapterForCables);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// This is an exact type match, so an instance of a derived type never equals this one,
			// even with the same values.
			if (obj.GetType() != this.GetType())
				return false;

			return Equals((PowerCableInfoProvider)obj);
		}

		private bool Equals(PowerCableInfoProvider other)
		{
			if (_isPowerConnectionDimensioned != other._isPowerConnectionDimensioned)
				return false;

			if (_isPowerCableSelected != other._isPowerCableSelected)
				return false;

			// Lengths are compared through Compare.Double.IsEqual rather than ==.
			if (!Compare.Double.IsEqual(_powerCableLength, other._powerCableLength))
				return false;

			if (_selectedPowerBaseCableOrderNumber != other._selectedPowerBaseCableOrderNumber)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			HashCode hash = new HashCode();

			hash.Add(_isPowerConnectionDimensioned);
			hash.Add(_isPowerCableSelected);
			hash.Add(_powerCableLength);
			hash.Add(_selectedPowerBaseCableOrderNumber);

			return hash.ToHashCode();
		}
	}
}

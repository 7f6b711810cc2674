/*
 * Provides the shared parts of the main-switch filters for one product group. The input-argument
 * type adds a trip unit to the inherited arguments and to their CSV row and header. The abstract
 * base filter fixes the product group and installs a comparer that ranks candidate order numbers.
 * That comparer prefers a lower N-conductor protection value, lets an easy connection type
 * override that preference, and falls back to the base comparison only on a tie.
 */
using System;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;


// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class MainSwitch3VAFilterInputArgs : MainSwitchFilterInputArgs
    {
		public TripUnit3VA TripUnit { get; set; }

		/// <summary>
		/// The trip unit is appended last in both GetCsv and GetCsvHeader, which keeps the value
		/// and its header text in the same column.
		/// </summary>
		public override StringBuilder GetCsv()
		{
			var str = base.GetCsv();

			DeviceFilterUtilities.AddSeperatedItem(TripUnit, ref str);

			return str;
		}

		public override StringBuilder GetCsvHeader()
		{
			var str = base.GetCsvHeader();

			DeviceFilterUtilities.AddSeperatedItem("Trip unit (input)", ref str);

			return str;
		}

	}

	public abstract class MainSwitch3VAFilter : BaseDeviceFilter
	{
		/// <summary>
		/// Static, so every filter subclass and the nested comparer read the same instance.
		/// </summary>
		protected static readonly DeviceData3VA m_DeviceData3VA = new();

        protected class ResultComparer3VA : BaseDeviceFilterResultComparer
        {
			/// <summary>
			/// Compares 3VA1 and 3VA2 mlfbs, prefers devices with lower 'N-conductor protection' value,
			/// then if those and connection types of main circuits differ, then check for that, only 
			/// then forward to base class comparer.
			/// </summary>
			public override int Compare(string x, string y)
			{
				if (x == null)
				{
					throw new ArgumentNullException(nameof(x));
				}

				if (y == null)
				{
					throw new ArgumentNullException(nameof(y));
				}

				var nConductorProtectionX = EnumUtility.ToInt(m_DeviceData3VA.GetNConductorProtection(x));
				var nConductorProtectionY = EnumUtility.ToInt(m_DeviceData3VA.GetNConductorProtection(y));

				// A negative value ranks x first: N-conductor values of 1 and 2 give -1.
				int comparison = nConductorProtectionX - nConductorProtectionY;

				ConnectionTypeMainCircuit3VA connectionX = m_DeviceData3VA.GetConnectionTypeMainCircuit(x);
				ConnectionTypeMainCircuit3VA connectionY = m_DeviceData3VA.GetConnectionTypeMainCircuit(y);

				bool isEasyX = (connectionX == ConnectionTypeMainCircuit3VA.ScrewConnection) ||
				               (connectionX == ConnectionTypeMainCircuit3VA.SpringTypeTerminal) ||
				               (connectionX == ConnectionTypeMainCircuit3VA.BusbarConnection) ||
				               (connectionX == ConnectionTypeMainCircuit3VA.BoxTerminal);
				bool isEasyY = (connectionY == ConnectionTypeMainCircuit3VA.ScrewConnection) ||
				               (connectionY == ConnectionTypeMainCircuit3VA.SpringTypeTerminal) ||
				               (connectionY == ConnectionTypeMainCircuit3VA.BusbarConnection) ||
				               (connectionY == ConnectionTypeMainCircuit3VA.BoxTerminal);

				// Connection type outweighs N-conductor protection: when exactly one of the two
				// has an easy connection, it ranks first whatever the difference above.
				if (isEasyX != isEasyY)
				{
					comparison = isEasyX ? -1 : 1;
				}

				// The base comparer decides only when the N-conductor values are equal and either
				// both or neither connection is easy.
				if (comparison == 0)
				{
					comparison = base.Compare(x, y);
				}

				return comparison;
			}
		}

		/// <summary>
		/// Every subclass gets its product group and result comparer from this constructor.
		/// </summary>
		protected MainSwitch3VAFilter()
		{
			ProductGroup = PmdProductGroup.Pmd3VA;
			ResultComparer = new ResultComparer3VA();
		}
	}
}

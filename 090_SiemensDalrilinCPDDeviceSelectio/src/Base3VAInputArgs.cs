/*
 * Extends the standard input arguments with a 3VA trip unit and application. Both are appended
 * after the base CSV fields, in the same order as their header labels, so row and header columns
 * stay aligned.
 */
using System.Text;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	public class Base3VAInputArgs : StandardInputArgs
	{
		public TripUnit3VA TripUnit
		{ get; set; }

		public Application3VA Application { get; set; }

		public override StringBuilder GetCsv()
		{
			StringBuilder sb = base.GetCsv();
			DeviceFilterUtilities.AddSeperatedItem(TripUnit, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(Application, ref sb);
			return sb;
		}

		public override StringBuilder GetCsvHeader()
		{
			StringBuilder sb = base.GetCsvHeader();
			DeviceFilterUtilities.AddSeperatedItem("Trip unit (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("Application (input)", ref sb);
			return sb;
		}
	}
}

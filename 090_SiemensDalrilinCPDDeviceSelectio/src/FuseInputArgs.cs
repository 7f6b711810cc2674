/*
 * Holds the inputs for a fuse selection on top of the base input arguments, and writes them out as
 * a CSV row, a CSV header and a one-line text. GetCsv and GetCsvHeader both start from the base
 * class's builder and append the seven fuse values and their seven labels in the same order, so
 * each value sits under its own header column.
 */
using System.Text;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
	/// <summary>
	/// Contains all necessary input data for the fuse selection.
	/// </summary>
	public class FuseInputArgs : BaseInputArgs
	{
		public int NumberOfFuses { get; set; }

		public int RatedVoltage { get; set; }

		public FuseOperatingClass OperatingClass { get; set; }

		public VoltageType VoltageType { get; set; }

		public FuseIndicatorDesign FuseIndicatorDesign { get; set; }

		public FuseMountingType FuseMountingType { get; set; }

		public FuseSize FuseSize { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="FuseInputArgs"/> class.
		/// </summary>
		public FuseInputArgs()
		{
		}

		/// <summary>
		/// Get the comma separated value representation of this instance
		/// </summary>
		public override StringBuilder GetCsv()
		{
			StringBuilder sb = base.GetCsv();

			// The values are appended after the base columns in the same order as the labels in
			// GetCsvHeader; a new property must go at the same position in both methods, or the
			// row and the header stop lining up.
			DeviceFilterUtilities.AddSeperatedItem(NumberOfFuses, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(RatedVoltage, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(OperatingClass, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(VoltageType, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(FuseIndicatorDesign, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(FuseMountingType, ref sb);
			DeviceFilterUtilities.AddSeperatedItem(FuseSize, ref sb);

			return sb;
		}

		/// <summary>
		/// Get the comma separated value header for this instance
		/// </summary>
		public override StringBuilder GetCsvHeader()
		{
			StringBuilder sb = base.GetCsvHeader();

			// Each label ends in "(input)", which marks these columns as selection inputs in the
			// exported table.
			DeviceFilterUtilities.AddSeperatedItem("Number of fuses (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("RatedVoltage (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("OperatingClass (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("VoltageType (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("FuseIndicatorDesign (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("FuseMountingType (input)", ref sb);
			DeviceFilterUtilities.AddSeperatedItem("FuseSize (input)", ref sb);

			return sb;
		}

		public override string ToString()
		{
			// Extends the base text with ", Name=value" pairs in the same order as the CSV
			// columns; enum values appear by their names.
			return
				base.ToString() +
				", NumberOfFuses=" + NumberOfFuses +
				", RatedVoltage=" + RatedVoltage +
				", OperatingClass=" + OperatingClass +
				", VoltageType=" + VoltageType +
				", FuseIndicatorDesign=" + FuseIndicatorDesign +
				", FuseMountingType=" + FuseMountingType +
				", FuseSize=" + FuseSize
				;
		}
	}
}

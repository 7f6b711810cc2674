/*
 * Two description strings, carried in CurveFileHeader as its CsvCurve property.
 */
namespace Siemens.Dalrilin.CurveDataLib.Model
{
	public class CsvCurveModel
	{
		public string ChannelGroupDescription { get; set; }

		public string LineTypeDescription { get; set; }
	}
}

/*
 * Root JSON object pairing a curve header with its data.
 */
namespace Siemens.Dalrilin.CurveDataLib.Model
{
	public class CurveFileModel
	{
		public CurveFileHeader Header { get; set; }

		public CurveFileData Data { get; set; }
	}
}

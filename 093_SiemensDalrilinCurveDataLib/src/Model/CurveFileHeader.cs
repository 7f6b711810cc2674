/*
 * Descriptive metadata for one curve file, serialized as the Header member of CurveFileModel.
 */
namespace Siemens.Dalrilin.CurveDataLib.Model
{
	public class CurveFileHeader
	{
		public string? Id { get; set; }

		public string? Quelle { get; set; }

		/// <summary>
		/// This property, the other two Mlfb_ properties, FileName and OriginalFileName are the
		/// only header values CurveFileHashHelper signs; other fields can change without
		/// invalidating a signature.
		/// </summary>
		public string? Mlfb_CircuitBreaker { get; set; }

		public string? Mlfb_Limiter { get; set; }

		public string? Mlfb_Contactor { get; set; }

		public string? BeitragsId_I2t { get; set; }

		public string? BeitragsId_AK { get; set; }

		public string? Title { get; set; }

		public string? DokumentIdentNr_I2t { get; set; }

		public string? DokumentIdentNr_AK { get; set; }

		public string? VergleichsId { get; set; }

		public string? OriginalFileName { get; set; }

		public string? SIOSLink_I2t { get; set; }

		public string? SIOSLink_AK { get; set; }

		public string? FileName { get; set; }

		public CurveFileVoltage Voltage { get; set; }

		public CsvCurveModel? CsvCurve { get; set; }

		public string? CurveFileHash { get; set; }
	}
}

namespace Siemens.Dalrilin.CurveDataLib.Database
{
	/// <summary>
	/// Row shape of the curve database, with header and data kept as JSON text.
	/// </summary>
	public sealed class CurveSqlEntryModel
	{
		// Member names of the JSON object that joins a row's header and data (CurveFileModel).
		public const string JsonHeader = "Header";
		public const string JsonData = "Data";

		public string? TypeVoltage { get; set; }
		public string? Protector { get; set; }
		public string? HeaderJson { get; set; }
		public string? DataJson { get; set; }
		public string? FileName { get; set; }
		public long CurveDataId { get; set; }
		public string? OriginalFileName { get; set; }
	}
}

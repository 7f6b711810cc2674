/*
 * Loads a curve of paired X and Y values into the inherited Ex and Ey lists. The source can be a
 * database entry, a JSON model, a file path, a stream or ready-made points. The path, stream and
 * JSON loaders end with SetStatus, so IsOk is false when no point was read. A text line that
 * cannot be parsed also sets IsOk to false. Stream input is first tried as JSON; if that fails,
 * the same stream is rewound and read as two-column text. CleanedCurve returns a trimmed copy when
 * the first Y value looks like a point count.
 */
using System.Globalization;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.CurveDataLib.JSON;
using Siemens.Dalrilin.CurveDataLib.Model;

namespace Siemens.Dalrilin.CurveDataLib.Common;

public class CurveData : DataPoints {
	public CurveFileModel Model { get; private set; }
	/// <summary>
	/// Recomputed on every access; Ey must hold at least one value, or reading Ey[0] throws.
	/// </summary>
	public CurveData CleanedCurve => CleanTrippingCurve(this);
	public bool IsOk { get; private set; } = true;
	/// <summary>
	/// Set once any point is loaded; SetStatus uses it to fail IsOk when nothing was read.
	/// </summary>
	private bool m_HasValues = false;

	public CurveData() {}

	/// <summary>
	/// Looks the name up in the curve database and parses the stored text as JSON; an empty or null
	/// result leaves IsOk false.
	/// </summary>
	public CurveData(string filename) {
		var someFile = string.Empty;
		using (var db = new CurveDatabaseRelational()) {
			db.Initialize(DatabaseHelper.GetDBPath());
			someFile = db.ReadFile(filename);
		}

		InitJSON(someFile);
	}

	/// <summary>
	/// Takes over the given lists by reference rather than copying values. A null argument keeps
	/// the current lists, and IsOk becomes true only when both lists are non-empty.
	/// </summary>
	public void Init(DataPoints points) {
		if (points != null) {
			Ex = points.Ex;
			Ey = points.Ey;
		}

		if ((Ex != null) && (Ey != null) && (Ex.Count > 0) && (Ey.Count > 0)) {
			m_HasValues = true;
			IsOk = true;
		}
	}

	public void Init(CurveFileModel model) {
		Init(model?.Data.Points);
		Model = model;
	}

	public void Init(string fullpath) {
		using (var stream = File.OpenRead(fullpath)) {
			ReadStream(stream);
		}

		SetStatus();
	}

	public void Init(Stream stream) {
		if (stream != null) {
			ReadStream(stream);
		}

		SetStatus();
	}

	public void InitJSON(string file) {
		if (!string.IsNullOrEmpty(file)) {
			var reader = new DalrilinJsonReader();
			reader.ReadJsonString(file);

			if (reader.ReadOperationWasSuccessfull) {
				Model = reader.Model;
				Init(reader.Model.Data.Points);
			}
		}

		SetStatus();
	}

	private void ReadStream(Stream stream) {
		if (stream == null) {
			IsOk = false;
			return;
		}

		using (var reader = new StreamReader(stream)) {
			var asTotalFile = reader.ReadToEnd();
			var json = new DalrilinJsonReader();
			json.ReadJsonString(asTotalFile);
			if (json.ReadOperationWasSuccessfull) {
				Model = json.Model;
				Init(json.Model.Data.Points);
				return;
			}

			// ReadToEnd left the reader's buffer at the end, so it must be discarded or the
			// rewound stream would still report EndOfStream. The stream must support seeking.
			reader.DiscardBufferedData();
			reader.BaseStream.Seek(0, SeekOrigin.Begin);

			while (!reader.EndOfStream) {
				var line = reader.ReadLine();
				ReadLine(line);
			}
		}
	}

	private void ReadLine(string line) {
		if (string.IsNullOrWhiteSpace(line)) return;
		var seperators = new[] { '\t', ' ' };

		var split = line.Split(seperators);
		// Consecutive separators yield empty strings, which are dropped so that "1.0  2.0" still
		// counts as two fields.
		split = ValidateSplit(split);

		// Any other number of fields fails the curve, but reading continues with the next line.
		if (split.Length != 2) {
			IsOk = false;
			return;
		}

		Convert(split);
		m_HasValues = true;
	}

	private static string[] ValidateSplit(string[] split) {
		var newSplit = new List<string>();

		for (int i = 0; i < split.Length; i++) {
			if (split[i] != "" && split[i] != " " && split[i] != '\t'.ToString(CultureInfo.InvariantCulture)) {
				newSplit.Add(split[i]);
			}
		}

		return newSplit.ToArray();
	}

	/// <summary>
	/// Commas become points so either decimal mark parses. The second column becomes X and the
	/// first becomes Y: the line "10 0.5" adds X 0.5 and Y 10.
	/// </summary>
	private void Convert(string[] split) {
		if (ConvertToDouble(split[1].Replace(',', '.'), out var valueX) &&
			ConvertToDouble(split[0].Replace(',', '.'), out var valueY)) {
			Ex.Add(valueX);
			Ey.Add(valueY);
		} else {
			IsOk = false;
		}
	}

	private static bool ConvertToDouble(string str, out double result) {
		return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
	}

	private void SetStatus() {
		if (!m_HasValues) {
			IsOk = false;
		}
	}

	/// <summary>
	/// When the first Y value is a non-zero whole number below the point count, it is read as the
	/// number of points that follow. Those points are copied into a new curve sharing the same
	/// Model. Example: Ey [3, a, b, c, d] keeps indices 1 to 3. Otherwise the same instance is
	/// returned.
	/// </summary>
	private static CurveData CleanTrippingCurve(CurveData curve) {
		var out_curve = new CurveData {
						  Model = curve.Model
					  };

		var y0 = curve.Ey[0];

		if (IsCheckSumTest(curve.Ey.Count, y0) == false) {
			return curve;
		}

		var data = new DataPoints();

		for (int i = 1; i <= y0; i++) {
			data.Ex.Add(curve.Ex[i]);
			data.Ey.Add(curve.Ey[i]);
		}

		out_curve.Init(data);
		return out_curve;
	}

	private static bool IsCheckSumTest(int count, double y0) {
		return ((y0.Equals(0.0) == false) && ((y0 % 1).Equals(0.0))) && (y0 < count);
	}
}

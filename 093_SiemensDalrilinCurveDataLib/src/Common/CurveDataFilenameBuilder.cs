/*
 * Builds a curve file name from a model header. It starts with the circuit breaker identifier,
 * adds optional limiter and contactor parts, and ends with a suffix chosen by the voltage value.
 * For breaker B, limiter L, contactor C and _400V, the result is
 * "B_LIMITER_L_CONTACTOR_C_400V_DE.txt".
 */
using Siemens.Dalrilin.CurveDataLib.Model;
using System.Text;

namespace Siemens.Dalrilin.CurveDataLib.Common;

internal class CurveDataFilenameBuilder {
	/// <summary>
	/// Holds one ending for each of the 15 CurveFileVoltage values; a value outside this map makes
	/// CreateFilename return an empty string.
	/// </summary>
	private readonly Dictionary<CurveFileVoltage, string> m_CurveVoltageToFileNameEndingDict = new();

	public CurveDataFilenameBuilder() {
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._400V, "_400V_DE.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._500V, "_500V_DE.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._690V, "_690V_DE.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_400V_oT, "_400V_AK_oT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_500V_oT, "_500V_AK_oT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_690V_oT, "_690V_AK_oT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_400V_uT, "_400V_AK_uT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_500V_uT, "_500V_AK_uT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_690V_uT, "_690V_AK_uT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_oT, "_AK_oT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._AK_uT, "_AK_uT.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._DS_400V, "_400V_DS.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._DS_500V, "_500V_DS.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._DS_690V, "_690V_DS.txt");
		m_CurveVoltageToFileNameEndingDict.Add(CurveFileVoltage._Undefined, "_Undefined.txt");
	}

	/// <summary>
	/// Header must be non-null, and a null breaker identifier starts from an empty builder. The
	/// order of the calls below fixes the order of the parts in the name.
	/// </summary>
	public string CreateFilename(CurveFileModel model) {
		var filenameBuilder = new StringBuilder(model.Header.Mlfb_CircuitBreaker);

		AddLimiterIfExists(model, filenameBuilder);
		AddContactorIfExists(model, filenameBuilder);
		AddVoltage(model, filenameBuilder);

		return filenameBuilder.ToString();
	}

	private void AddVoltage(CurveFileModel model, StringBuilder filenameBuilder) {
		if (m_CurveVoltageToFileNameEndingDict.TryGetValue(model.Header.Voltage, out var ending)) {
			filenameBuilder.Append(ending);
		} else {
			// Clearing discards the parts already added, so an unmapped voltage yields an empty
			// name rather than a name without an ending.
			filenameBuilder.Clear();
		}
	}

	/// <summary>
	/// A null or empty contactor leaves the name unchanged; the limiter helper below follows the
	/// same rule.
	/// </summary>
	private static void AddContactorIfExists(CurveFileModel model, StringBuilder filenameBuilder) {
		if (!string.IsNullOrEmpty(model.Header.Mlfb_Contactor)) {
			filenameBuilder.Append("_CONTACTOR_");
			filenameBuilder.Append(model.Header.Mlfb_Contactor);
		}
	}

	private static void AddLimiterIfExists(CurveFileModel model, StringBuilder filenameBuilder) {
		if (!string.IsNullOrEmpty(model.Header.Mlfb_Limiter)) {
			filenameBuilder.Append("_LIMITER_");
			filenameBuilder.Append(model.Header.Mlfb_Limiter);
		}
	}
}

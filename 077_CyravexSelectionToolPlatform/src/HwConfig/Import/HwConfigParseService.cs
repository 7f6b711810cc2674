/*
 * Reads a configuration export's lines from disk and pulls two version numbers out of its marker
 * lines. Each method returns null when the file or line is missing or the number does not parse.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

public class HwConfigParseService : IHwConfigParseService
{
	public IList<string> ReadFile(string filename, CultureInfo currentCulture)
	{
		if (!System.IO.File.Exists(filename))
		{
			return null;
		}

		// Text is decoded with the current culture's ANSI code page, taken from
		// CodePagesEncodingProvider.
		return System.IO.File.ReadAllLines(filename, CodePagesEncodingProvider.Instance.GetEncoding(currentCulture.TextInfo.ANSICodePage));
	}

	public decimal? ExtractStepVersion(IList<string> configFileLines)
	{
		var stepVersionLine = configFileLines?.FirstOrDefault(x => x.StartsWith("#STEP7_VERSION"));
		if (stepVersionLine == null)
		{
			return null;
		}

		// The first space-separated token starting with V holds the number, which is parsed with a
		// dot as the decimal separator, e.g. V5.6 gives 5.6.
		var versionKey = stepVersionLine.Split(' ', StringSplitOptions.RemoveEmptyEntries)
			.FirstOrDefault(x => x.StartsWith("V"));
		if (versionKey == null || !decimal.TryParse(versionKey.Substring(1), NumberStyles.Number, CultureInfo.InvariantCulture,
			out var stepVersion))
		{
			return null;
		}

		return stepVersion;
	}

	public decimal? ExtractTstVersion(IList<string> configFileLines)
	{
		var tstVersionLine =
			configFileLines?.FirstOrDefault(x => x.StartsWith("#TIA_SELECTION_TOOL_VERSION"));
		if (tstVersionLine == null)
		{
			return null;
		}

		var splittedLine = tstVersionLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The line must split into exactly two tokens: the marker and the version.
		if (splittedLine.Length != 2 || splittedLine[1] == null ||
			!this.TryParseTstVersion(splittedLine[1], out var tstVersion))
		{
			return null;
		}

		return tstVersion;
	}

	private bool TryParseTstVersion(string tstVersion, out decimal result)
	{
		result = 0;
		// Only the major and minor parts count: 2.1.3 gives 2.1, and a value without a dot fails.
		var versions = tstVersion.Split('.');
		if (versions.Length < 2)
		{
			return false;
		}

		return decimal.TryParse($"{versions[0]}.{versions[1]}", NumberStyles.Number, CultureInfo.InvariantCulture,
			out result);
	}
}

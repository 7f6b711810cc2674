// Missing from the first commit: the interface of HwConfigParseService (041 calls it).
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

public interface IHwConfigParseService
{
    IList<string> ReadFile(string filename, CultureInfo currentCulture);

    decimal? ExtractStepVersion(IList<string> configFileLines);

    decimal? ExtractTstVersion(IList<string> configFileLines);
}

// Missing from the first commit: the interface of ImportLogWriter (the log of an imported solution graph).
using System;
using System.Collections.Generic;
using Cyravex.Aml.Apc.Common;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.Logging;

public interface IImportLogWriter : IDisposable
{
    string GetLogGraph(ISolutionGraph solutionGraph, ApcVersion? apcVersion = null);

    string GetLogGraphWithErrors(ISolutionGraph solutionGraph, IDictionary<Device, HashSet<string>> collectedErrors);

    void LogGraphWithErrors(ISolutionGraph solutionGraph, string logFilePath, IDictionary<Device, HashSet<string>> collectedErrors);

    void LogGraph(ISolutionGraph solutionGraph, string logFilePath, ApcVersion? apcVersion = null);

    void WriteResultInfos(ISolutionGraph solutionGraph, ApcVersion? apcVersion);
}

/*
 * Result of an import or export: the export stream, imported graph, log text, writer header and
 * numeric APC version, settable only inside the assembly or by subclasses. Dispose clears the
 * references and disposes the export stream, so callers must finish reading the stream first.
 */
using System;
using System.IO;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

public class ImportExportInformation : IImportExportInformations, IDisposable
{
    public Stream ExportStream { get; protected internal set; }

    public ISolutionGraph ImportGraph { get; protected internal set; }

    public string ImportLogs { get; protected internal set; }

    public string WriterHeaderInfo { get; protected internal set; }

    public int ApcVersion { get; protected internal set; }

    public void Dispose()
    {
        WriterHeaderInfo = null;
        ImportGraph = null;
        ImportLogs = null;
        ExportStream?.Dispose();
    }
}

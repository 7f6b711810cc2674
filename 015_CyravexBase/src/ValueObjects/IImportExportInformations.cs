/*
 * Read-only import/export data: every member is get-only, and the interface extends IDisposable,
 * so whoever holds an instance should call Dispose when done.
 */
using System;
using System.IO;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// Value-Object-Schnittstelle, die den aktuellen Importvorgang beschreibt.
    /// </summary>
    public interface IImportExportInformations : IDisposable
    {
        Stream ExportStream { get; }
        ISolutionGraph ImportGraph { get; }
        string ImportLogs { get; }
        string WriterHeaderInfo { get; }
        int ApcVersion { get; }
    }
}

/*
 * Outcome of a hardware configuration export: a success flag, the list of exported files and an
 * error, all passed in unchanged by whoever builds the result.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Models
{
    public class HwConfigExportResult
    {
        public bool Success { get; }
        public List<HwConfigExportedFile> ExportedFiles { get; }
        public HwConfigError Error { get; }

        public HwConfigExportResult(bool success, List<HwConfigExportedFile> exportedFiles, HwConfigError error)
        {
            Success = success;
            ExportedFiles = exportedFiles;
            Error = error;
        }
    }
}

/*
 * Chooses the export folder: the directory of the active TIA file when FileProperties and its path
 * yield one, otherwise the user's Documents folder.
 */
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using System;
using System.IO;

namespace Cyravex.SelectionTool.Platform
{
    public static class ExportHelper
    {
        public static string GetExportFilePath(IAppComponent appComponent)
        {
            var tiaProjectDirectoryPath = Path.GetDirectoryName(appComponent.FileProperties?.ActivTiaFilePath);
            return !string.IsNullOrEmpty(tiaProjectDirectoryPath) ? tiaProjectDirectoryPath : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}

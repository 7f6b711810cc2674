/*
 * Imports and exports hardware configuration: each direction has a CanExecute check, the import
 * reads an uploaded IFormFile, and both return dedicated result types.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Models;
using Microsoft.AspNetCore.Http;

namespace Cyravex.Base.Prism.SelectionTool.Commands
{
    public interface IHwConfigService
    {
        bool OnHwConfigImportCanExecute();

        HwConfigImportResult OnHwConfigImportExecute(IFormFile file, Dictionary<string, string> invalidMlfbsWithSubstitues);

        bool OnHwConfigExportCanExecute(Identifiable identifiable);

        HwConfigExportResult Export(Identifiable identifiable);
    }
}

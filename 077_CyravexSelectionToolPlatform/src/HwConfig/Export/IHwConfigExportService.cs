// Missing from the first commit: the interface of HwConfigExportService (041's HW Config commands call it).
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export;

public interface IHwConfigExportService
{
    List<HwConfigExportedFile> Export(string hwConfigFileName, Identifiable selectedIdentifiable, string hwConfigIntegrationEngineeringSystemResult);
}

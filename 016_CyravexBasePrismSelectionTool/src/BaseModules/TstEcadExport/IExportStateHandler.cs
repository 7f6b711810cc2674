/*
 * Contract for a step that runs and yields zero or more export info messages.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface IExportStateHandler
    {
        IEnumerable<IQuadatoExportInfo> Execute();
    }
}

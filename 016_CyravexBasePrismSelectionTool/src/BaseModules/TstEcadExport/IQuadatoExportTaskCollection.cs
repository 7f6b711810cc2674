/*
 * A collection of export tasks that also raises ItemChange, with the same event-args type as each
 * task's TaskChanged.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    using Cyravex.DesignPatterns;

    public interface IQuadatoExportTaskCollection : ICollection<IQuadatoExportTask>
    {
        event EventHandler<QuadatoExportTaskChangedEventArgs> ItemChange;
    }
}

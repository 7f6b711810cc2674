/*
 * Describes one export job by id, project, start and expiry dates, disclaimer flag, solution id
 * and file content, with a state that only UpdateState can change and TaskChanged announces.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    using Cyravex.DesignPatterns;

    public interface IQuadatoExportTask
    {
        Guid Id { get; }
        string ProjectName { get; }
        DateTime StartedDate { get; }
        DateTime ExpirationDate { get; }
        QuadatoExportState State { get; }
        bool HasAcceptedDisclaimer { get; }
        string SolutionId { get; }

        string TiaFileContent { get; }

        event EventHandler<QuadatoExportTaskChangedEventArgs> TaskChanged;

        /// <summary>
        /// State has no setter, so this method is the interface's only way to change it.
        /// </summary>
        void UpdateState(QuadatoExportState state);
    }
}

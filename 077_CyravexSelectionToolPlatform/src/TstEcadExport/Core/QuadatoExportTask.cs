// Written for this build: one ECAD export task on the desktop side (TstEcadExportService creates it, the cloud list reads it).
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

/// <summary>
/// An export task: the project sent to the ECAD export of the cloud (as base64) and its state.
/// </summary>
public class QuadatoExportTask : IQuadatoExportTask
{
    public QuadatoExportTask()
    {
    }

    public QuadatoExportTask(Guid id, string projectName, DateTime startedDate, DateTime expirationDate, QuadatoExportState state,
        bool hasAcceptedDisclaimer, DateTime disclaimerAcceptedDate, string tiaFileContent, string solutionId)
    {
        Id = id;
        ProjectName = projectName;
        StartedDate = startedDate;
        ExpirationDate = expirationDate;
        State = state;
        HasAcceptedDisclaimer = hasAcceptedDisclaimer;
        DisclaimerAcceptedDate = disclaimerAcceptedDate;
        TiaFileContent = tiaFileContent;
        SolutionId = solutionId;
    }

    public Guid Id { get; set; }

    public string ProjectName { get; set; }

    public DateTime StartedDate { get; set; }

    public DateTime ExpirationDate { get; set; }

    public QuadatoExportState State { get; set; }

    public bool HasAcceptedDisclaimer { get; set; }

    public DateTime DisclaimerAcceptedDate { get; set; }

    public string SolutionId { get; set; }

    public string TiaFileContent { get; set; }

    public event EventHandler<QuadatoExportTaskChangedEventArgs> TaskChanged;

    /// <summary>
    /// Sets the state and tells the listeners, also when the state stays the same.
    /// </summary>
    public void UpdateState(QuadatoExportState state)
    {
        State = state;
        TaskChanged?.Invoke(this, new QuadatoExportTaskChangedEventArgs(this));
    }
}

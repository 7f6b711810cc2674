/*
 * Implements the engine's report-handling interface. Handing it report content throws
 * NotImplementedException, and the error action passed in is not called.
 */
using STS_3RW.View.ViewModel;
using STS_3RW.ViewAbstraction;
using System;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;

internal class WinReportHandler : IReportHandler
{
    public void HandleReportContent(string projectName, string reportContent, ReportModel model, Action errorAction)
    {
        throw new NotImplementedException();
    }
}

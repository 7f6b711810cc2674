/*
 * Acts as the engine's Excel, motor and load template reader in one class. It reports Excel as
 * installed, while both data reads throw NotImplementedException.
 */
using STS_3RW.Presenter.Interface;
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;

internal class TemplateReadingService : IExcelTemplateReadingService, IMotorTemplateReadingService, ILoadTemplateReadingService
{
    public IEnumerable<object> GetMotorData(string filePath)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Always true, with no check for an actual Excel installation.
    /// </summary>
    public bool IsMinimumRequiredExcelInstalled => true;

    public IEnumerable<object> GetLoadData(string filePath)
    {
        throw new System.NotImplementedException();
    }
}

/*
 * Implements the engine's help-window interface. Opening a topic throws NotImplementedException,
 * so the passed action is never invoked.
 */
using STS_3RW.ViewAbstraction;
using System;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;

internal class ShowHelpService : IShowHelpService
{
    public void OpenHelpFileWindow(string activeLanguage, string topic, Action action)
    {
        throw new NotImplementedException();
    }
}

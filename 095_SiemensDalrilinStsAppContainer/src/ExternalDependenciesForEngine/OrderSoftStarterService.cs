/*
 * Handles the engine's order requests by handing the given URL to the operating system shell.
 */
using STS_3RW.Presenter.Interface;
using System.Diagnostics;

namespace Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;

internal class OrderSoftStarterService : IOrderSoftStarterService
{
    public void Order(string url)
    {
        // UseShellExecute must be true for a URL to open, because .NET Core defaults it to false
        // and would then try to run the URL as an executable.
        ProcessStartInfo processStartInfo = new ProcessStartInfo(url) { UseShellExecute = true };
        Process.Start(processStartInfo);
    }
}

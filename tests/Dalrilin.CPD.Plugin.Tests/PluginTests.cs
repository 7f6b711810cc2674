using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Unity;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The control-panel designer's plug-in as the shell configures it (behind its DLL verification, see DesignerPlugin).
/// </summary>
public class PluginTests
{
    [Fact]
    public void Plugin_is_configured_into_the_shell_container_and_hands_on_its_services_and_modules()
    {
        var host = new DesignerHost();

        // Configure: the silent TST controller is the one instance the shell resolves.
        Assert.Same(host.Container.Resolve<ISilentTstController>(), host.Container.Resolve<ISilentTstController>());
        // OnConfigured: the designer's services, handed on to the shell through the plug-in's members.
        var disclaimer = Assert.Single(host.Plugin.GetDisclaimers());
        Assert.Equal(DisclaimerInfoType.Disclaimer, disclaimer.DisclaimerInfoType);
        Assert.Equal("Disclaimer_Headline", disclaimer.TitleTextId);
        Assert.True(host.Plugin.CanGraphBeLoaded(host.Graph, new Version(1, 0), new Version(1, 0)));
        if (host.ModulesWithoutWpf == null)
        {
            var modules = host.Plugin.GetProgramModules().Select(m => m.GetType().Name).ToList();
            Assert.Contains("MainCircuitModule", modules);
            Assert.Contains("InfeedCircuitModule", modules);
            Assert.Contains("CpdAssistantModule", modules);
        }
        else
        {
            // Here (no WPF runtime) OnConfigured stops where the module collection builds its first module's icon.
            Assert.Contains("CpdModuleCollection", host.ModulesWithoutWpf.StackTrace);
        }
    }
}

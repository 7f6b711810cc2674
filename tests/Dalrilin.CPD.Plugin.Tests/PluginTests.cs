using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Prism.Tests;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Dalrilin.CPD.Designer.Tests;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;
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

    [Fact]
    public void The_group_pages_show_the_equipment_identifiers_in_the_shells_group_grid()
    {
        var host = new DesignerHost();
        // The shell's services that its group grid asks for: the shell's XML service on the data folder it ships (267 data/)
        // and the project's tags.
        var data = Path.Combine(AppContext.BaseDirectory, "../../../../../267_CyravexSelectionToolMainUIModule/data");
        Locator.Install(new()
        {
            [typeof(IPropertyGridItemSerializer)] = new XmlService(Fake<IXmlResourceService>.Of((_, _) => data), null, null),
            [typeof(IEquipmentIdentifierService)] = Fake<IEquipmentIdentifierService>.Of((_, _) => new List<EquipmentTag>()),
        });
        // The grid as the shell's group properties page builds it on refresh (PluginGroupPropertiesViewModel).
        var grid = typeof(IPropertyGridItemSerializer).Assembly.GetType("Cyravex.Base.Prism.SelectionTool.Plugin.PropertyGrid.PluginGroupPropertyGridItemDecorator")!;
        IEnumerable<string> Items(CustomGroupPropertiesModule page) => ((Func<IList<PropertyGridItem>>)grid.GetMethod("GetFilteredItems")!
            .Invoke(Activator.CreateInstance(grid, page.GetGroupDetails(null)), null)!)().Select(item => item.SettingName);

        var pages = host.Plugin.GetExtensibleGroupTypes().SelectMany(type => type.ProgramModules).OfType<CustomGroupPropertiesModule>().ToList();

        Assert.Equal(["EquipmentUnit", "EquipmentLocation", "EquipmentLabel"], Items(pages.OfType<MainSwitchGroupPropertiesModule>().Single()));
        Assert.Equal(["EquipmentUnit", "EquipmentLocation", "EquipmentLabel"], Items(pages.OfType<LoadGroupCbGroupPropertiesModule>().Single()));
    }
}

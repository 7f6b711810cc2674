/*
 * Tests two parts of the Braumat plugin. In the first, SoftwareViewModel adds software entries and
 * then edits one of them, while a callback handed to the host picks catalog articles by index. In
 * the second, IpcProduct maps an order number to an industrial PC device type through each type's
 * TrunkMlfb property.
 */
using System;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Modules;
using Moq;
using Xunit;

namespace Cyravex.Braumat.Tests;

/// <summary>
/// The software device's catalog edits and the adapter's industrial PC lookup.
/// </summary>
public class BraumatSoftwareCatalogAndIpcTests
{
    [Fact]
    public void Software_entry_edited_in_the_catalog_keeps_its_place_and_its_quantity()
    {
        var host = new BraumatHost();
        // The device type is matched to the SoftwareDevice id while ignoring case.
        var softwareType = host.Plugin.GetDeviceTypes()
            .Single(t => string.Equals(t.DeviceTypeId, BraumatDeviceTypeIds.SoftwareDevice.ToString(), StringComparison.OrdinalIgnoreCase));
        var device = host.Store.Project.CreateDevice(softwareType, "Software");
        var module = (PluginDeviceModule)softwareType.ProgramModules.Single();
        var software = (SoftwareViewModel)module.OnShow(device);
        string[] mlfbs = null;
        // The callback flattens the catalog's groups into a list of articles, records their MLFBs
        // in order and returns the article at index with count; each Choose prepares the answer
        // for the next SelectSoftware.
        void Choose(int index, int count) => host.Choose(root =>
        {
            var articles = root.GetItems().SelectMany(group => group.GetItems()).Cast<CatalogArticle>().ToList();
            mlfbs = articles.Select(a => a.Mlfb).ToArray();
            return [(articles[index], count)];
        });
        // This adds article 0 with quantity 2, then article 1 with quantity 1.
        Choose(0, 2);
        software.SelectSoftware();
        Choose(1, 1);
        software.SelectSoftware();

        // The first entry is edited and its article is kept, then another article is chosen for it.
        Choose(0, 1);
        software.SelectSoftware(software.Model.SoftwareList[0]);
        Choose(2, 1);
        // Editing entry 0 again with article 2 and count 1 still leaves quantity 2, so the edit
        // replaces the article while the entry keeps its quantity and its first place.
        software.SelectSoftware(software.Model.SoftwareList[0]);

        Assert.Equal([(mlfbs[2], 2), (mlfbs[1], 1)], software.Model.SoftwareList.Select(s => (s.Mlfb, s.Quantity)));
    }

    [Fact]
    public void Industrial_pc_types_without_a_trunk_number_are_passed_over()
    {
        var product = new Mock<IProductService>();
        product.Setup(p => p.GetDeviceTypeIds(It.IsAny<DeviceFamily>(), It.IsAny<EditionsFilterMode>())).Returns(["IPC_NoTrunk", "IPC427E"]);
        // This type's TrunkMlfb is a null string value, so it offers nothing to match against.
        product.Setup(p => p.GetPropertyValueById("IPC_NoTrunk", "TrunkMlfb", It.IsAny<bool>())).Returns(ValueWithUnit.CreateNull(Unit.String));
        product.Setup(p => p.GetPropertyValueById("IPC427E", "TrunkMlfb", It.IsAny<bool>())).Returns(ValueWithUnit.Create("6AG4141"));
        var resolver = new Mock<IResolver>();
        resolver.Setup(r => r.Resolve<IProductService>()).Returns(product.Object);

        // "6AG4141-1AA17-0FA0" starts with IPC427E's trunk "6AG4141", and the type with no trunk
        // number is skipped without causing an error.
        Assert.Equal("IPC427E", new IpcProduct(resolver.Object).GetDeviceType("6AG4141-1AA17-0FA0"));
    }
}

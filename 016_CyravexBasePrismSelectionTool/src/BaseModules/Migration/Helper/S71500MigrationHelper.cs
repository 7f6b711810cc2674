/*
 * Migrates one source device into a new device in a separate solution graph, rebuilding its rack
 * and plugging replacement modules. MigrateDevice creates and registers the new device and sets it
 * as the info manager's current target. It then creates the rack and its slots and migrates the
 * source's non-rack articles grouped by mlfb, skipping groups whose first article has a Module
 * parent. Articles that yield migrated results get accessories and are plugged through the device
 * helper, while the others produce a warning. PlugArticle puts an article into the first rack slot
 * whose catalog filter lists its mlfb, which CanPlugInto finds by walking the catalog tree from
 * the device type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public abstract class S71500MigrationHelper
{
    public static bool CanPlugInto(Slot slot, Article article, Device device, IProductService productService, ISolutionGraph solutionGraph)
    {
        // The root catalog item stands for the device type at its catalog position, so the walk
        // starts from everything that the catalog offers for this device.
        var rootItem = new CatalogItem(device.DeviceTypeId, "", null, null, null);
        var position = productService.GetDeviceCatalogPosition(device.DeviceTypeId);
        rootItem.Position = position;
        rootItem.Source = device.DeviceTypeId;
        // Contains stops the lazy walk at the first match, so a hit can end early while a miss
        // walks the whole filtered tree.
        return GetFilteredMlfbs(slot, device, rootItem, productService, solutionGraph)
            .Contains(article.Mlfb);
    }

    private static Rack CreateRackAndSlots(IProductService productService, ISolutionGraph migratedSolutionGraph, Device newDevice)
    {
        // The rack is created with a fixed article number and set to automatic length and central
        // type before its slots are created.
        var newRack = migratedSolutionGraph.CreateRack(newDevice, "6ES7590-1AB60-0AA0");
        newRack.AddProperty("RackLength", "Auto");
        newRack.RackType = "Central";

        ArticleMigrationHelper.CreateSlotsForRack(productService, migratedSolutionGraph, newRack, newDevice);

        return newRack;
    }

    private static IEnumerable<string> GetFilteredMlfbs(Slot slot, Device device, CatalogItem rootItem, IProductService productService, ISolutionGraph solutionGraph)
    {
        // Each call asks the catalog for the children of rootItem that fit this slot; non-article
        // items are expanded depth-first, articles yield their mlfb, and duplicates are not
        // removed.
        var subItems = productService.GetFilteredItems(slot, device, solutionGraph, rootItem);
        foreach (var item in subItems)
        {
            if (item.IsArticle)
            {
                yield return item.Mlfb;
            }
            else
            {
                foreach (var mlfb in GetFilteredMlfbs(slot, device, item, productService, solutionGraph))
                {
                    yield return mlfb;
                }
            }
        }
    }

    public static void MigrateDevice(string newDeviceName, IProductService productService, InfoManager infoManager, Device sourceDevice, ISolutionGraph sourceSolutionGraph, ISolutionGraph migratedSolutionGraph, Business.SelectionTool.Model.Project targetProject,
        Dictionary<string, MigrationTargetInfo> migrationMappings, IEnumerable<OptionGroup> optionGroups, CultureInfo cultureInfo)
    {
        // create new device
        var newDevice = SolutionFactory.CreateDevice(newDeviceName, "S7_1500");

        // set target device temperature from option groups
        DeviceMigrationHelper.SetMinMaxTemperature(newDevice, optionGroups);

        migratedSolutionGraph.AddDevice(targetProject, newDevice);

        DeviceMigrationHelper.CopyFailsafePropertyToTarget(sourceDevice, newDevice);

        // Warnings and logs issued while this is set refer to newDevice; it is cleared after all
        // article groups are processed.
        infoManager.CurrentMigrationTarget = newDevice;
        infoManager.AddLogging(newDevice, sourceDevice);

        // add rack and create slots
        var newRack = CreateRackAndSlots(productService, migratedSolutionGraph, newDevice);

        // migrate device
        var sourceArticles = sourceSolutionGraph.GetArticles(sourceDevice);

        // migrate all modules except the rack
        var articleGroupsByMlfb = sourceArticles.Where(article => !(article is Rack))
            .GroupBy(article => article.Mlfb);

        // Example: three source modules with the same mlfb form one group, are migrated in one
        // call with all three, and are logged with "(3x)".
        foreach (var articlesGroupedByMlfb in articleGroupsByMlfb)
        {
            var article = articlesGroupedByMlfb.First();

            // Only the group's first article is checked: if its parent is a Module, the whole
            // group is skipped, including any members not inside one.
            var assembly = sourceSolutionGraph.GetParent<Module>(article);
            if (assembly != null)
            {
                continue;
            }

            GLog.Info(new object(),
                $"Migrating article(s): {article.Name} - {article.Mlfb} ({articlesGroupedByMlfb.Count()}x)");

            var migratedArticles = ArticleMigrationHelper.MigrateArticles(productService, migratedSolutionGraph, migrationMappings,
                articlesGroupedByMlfb.ToList(), newDevice, infoManager).ToList();

            // An empty result means nothing was migrated; a CPU gets its own warning text, and
            // every other article gets the no-mapping warning.
            if (migratedArticles.Any())
            {
                DeviceMigrationHelper.AddAccessoriesAndPlugModule(productService, infoManager, sourceSolutionGraph, migratedSolutionGraph, article,
                    migratedArticles, newRack, newDevice, cultureInfo, migrationMappings);
            }
            else if (productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"))
            {
                infoManager.AddWarning(newDevice, "Migration.NotMigratedNoCPUAvailable", article);
            }
            else
            {
                infoManager.AddWarning(newDevice, "Migration.NotMigratedNoMapping", article);
            }
        }
        infoManager.CurrentMigrationTarget = null;
    }

    public static Slot PlugArticle(IProductService productService, ISolutionGraph migratedSolutionGraph, Rack newRack, Article newArticle, Device newDevice, InfoManager infoManager)
    {
        Slot PlugSlot = null;

        // Only slots whose target is a Rack are tried, in the order GetSlots returns them, and the
        // first slot that fits wins.
        var slots = newRack.GetSlots(migratedSolutionGraph, false).Where(slot => slot.Target is Rack);
        foreach (var rackSlot in slots)
        {
            // check whether article can be plugged into this slot
            if (CanPlugInto(rackSlot, newArticle, newDevice, productService, migratedSolutionGraph))
            {
                // An article already in the graph is removed first and then added again through
                // the slot.
                if (migratedSolutionGraph.Exists(newArticle))
                {
                    migratedSolutionGraph.Remove(newArticle);
                }
                rackSlot.Add(newArticle, migratedSolutionGraph);

                // Network interfaces and ports are set up only after the article sits in its slot.
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newArticle, migratedSolutionGraph, productService);
                GLog.Info(new object(), $"  ---> module {newArticle.Mlfb} plugged into slot #{rackSlot.SlotPositionInRack}");

                PlugSlot = rackSlot;
                break;
            }
        }
        // Null means no slot accepted the article, and in that case the article is left where it
        // was and not removed.
        return PlugSlot;
    }
}

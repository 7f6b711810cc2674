// Article-level steps of the device migration (mapping, creation, base units, accessories), written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Logging;
using Cyravex.ServiceLocation;

using Et200SHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.S.Helper;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

/// <summary>
/// Maps source articles to their migration targets and creates, fills and equips the target articles.
/// </summary>
public abstract class ArticleMigrationHelper
{
    /// <summary>
    /// Writes the information that the mapping of the source article carries onto the migrated article,
    /// at the level the mapping names (Info when it names none).
    /// </summary>
    public static void AddMigrationInfoForMigratedArticle(Article migratedArticle, Article sourceArticle,
        IDictionary<string, MigrationTargetInfo> migrationMappings, InfoManager infoManager)
    {
        if (migrationMappings == null || sourceArticle == null
            || !migrationMappings.TryGetValue(sourceArticle.Mlfb, out var targetInfo)
            || string.IsNullOrEmpty(targetInfo.MigrationInformation))
        {
            return;
        }

        switch (targetInfo.MigrationInformationType)
        {
            case MigrationTargetInfo.InfoType.Error:
                infoManager.AddError(migratedArticle, targetInfo.MigrationInformation, sourceArticle);
                break;
            case MigrationTargetInfo.InfoType.Warning:
                infoManager.AddWarning(migratedArticle, targetInfo.MigrationInformation, sourceArticle);
                break;
            default:
                infoManager.AddInfo(migratedArticle, targetInfo.MigrationInformation, sourceArticle);
                break;
        }
    }

    /// <summary>
    /// The order numbers that the selected alternative of the source article's mapping names; none when
    /// the article has no mapping or its target is not available.
    /// </summary>
    public static IEnumerable<string> GetMigratedArticleMlfb(IDictionary<string, MigrationTargetInfo> migrationMappings,
        Article sourceArticle, Device targetDevice, InfoManager infoManager)
    {
        if (migrationMappings == null || sourceArticle == null
            || !migrationMappings.TryGetValue(sourceArticle.Mlfb, out var targetInfo)
            || !targetInfo.MigrationTargetAvailable)
        {
            GLog.Info(new object(), $"  --> no migration target for {sourceArticle?.Mlfb} in {targetDevice?.Name}");
            return Enumerable.Empty<string>();
        }

        return targetInfo.MigrationTargetMlfbs.Mlfbs.Where(mlfb => !string.IsNullOrEmpty(mlfb)).ToList();
    }

    /// <summary>
    /// Creates the article of the kind that the catalogue gives for the order number (accessory, module or
    /// rack); null when the catalogue knows no such kind.
    /// </summary>
    public static Article CreateNewArticle(IProductService productService, string mlfb)
    {
        switch (productService.GetArticleType(mlfb))
        {
            case "A":
                return SolutionFactory.CreateAccessory(mlfb);
            case "M":
                return SolutionFactory.CreateModule(mlfb);
            case "R":
                return SolutionFactory.CreateRack(mlfb);
            default:
                return null;
        }
    }

    /// <summary>
    /// Creates the catalogue's slots on the new rack of the device.
    /// </summary>
    public static void CreateSlotsForRack(IProductService productService, ISolutionGraph migratedSolutionGraph, Rack rack, Device device)
    {
        rack.Add(device, productService, migratedSolutionGraph);
    }

    /// <summary>
    /// Creates the target articles for a group of source articles with the same order number, one set per
    /// source article, in the target device. Mapped accessories go to the module created before them; the
    /// modules are returned for plugging.
    /// </summary>
    public static IEnumerable<Article> MigrateArticles(IProductService productService, ISolutionGraph migratedSolutionGraph,
        IDictionary<string, MigrationTargetInfo> migrationMappings, List<Article> sourceArticles, Device targetDevice,
        InfoManager infoManager)
    {
        var migratedArticles = new List<Article>();
        if (sourceArticles == null || !sourceArticles.Any())
        {
            return migratedArticles;
        }

        var targetMlfbs = GetMigratedArticleMlfb(migrationMappings, sourceArticles.First(), targetDevice, infoManager).ToList();

        foreach (var sourceArticle in sourceArticles)
        {
            Article previousModule = null;
            foreach (var targetMlfb in targetMlfbs)
            {
                var newArticle = CreateNewArticle(productService, targetMlfb);
                if (newArticle == null)
                {
                    GLog.Info(new object(), $"  --> article {targetMlfb} could not be created during migration");
                    continue;
                }

                if (newArticle is Accessory accessory)
                {
                    if (previousModule != null)
                    {
                        previousModule.Add(accessory, migratedSolutionGraph);
                    }
                    else
                    {
                        targetDevice.Add(accessory, migratedSolutionGraph);
                    }
                }
                else
                {
                    targetDevice.Add(newArticle, migratedSolutionGraph);
                    previousModule = newArticle;
                    migratedArticles.Add(newArticle);
                }

                AddMigrationInfoForMigratedArticle(newArticle, sourceArticle, migrationMappings, infoManager);
            }
        }

        return migratedArticles;
    }

    /// <summary>
    /// Carries the source module's accessories over to the plugged new article through their mappings;
    /// an accessory without a mapping gets a warning.
    /// </summary>
    public static void ConfigureAccessories(IProductService productService, ISolutionGraph migratedSolutionGraph,
        Article newArticle, Device targetDevice, Slot slot, IEnumerable<Accessory> sourceAccessories,
        InfoManager infoManager, CultureInfo cultureInfo, IDictionary<string, MigrationTargetInfo> migrationMappings)
    {
        foreach (var sourceAccessory in sourceAccessories ?? Enumerable.Empty<Accessory>())
        {
            var targetMlfbs = GetMigratedArticleMlfb(migrationMappings, sourceAccessory, targetDevice, infoManager).ToList();
            if (!targetMlfbs.Any())
            {
                infoManager.AddWarning(targetDevice, "Migration.NotMigratedNoMapping", sourceAccessory);
                continue;
            }

            foreach (var targetAccessory in targetMlfbs.Select(mlfb => CreateNewArticle(productService, mlfb)).OfType<Accessory>())
            {
                newArticle.Add(targetAccessory, migratedSolutionGraph);
                AddMigrationInfoForMigratedArticle(targetAccessory, sourceAccessory, migrationMappings, infoManager);
                infoManager.AddLogging(targetAccessory, sourceAccessory);
                GLog.Info(new object(), $"  ---> accessory {targetAccessory.Mlfb} added to {newArticle.Mlfb} in slot #{slot?.SlotPositionInRack}");
            }
        }
    }

    /// <summary>
    /// Adds the base unit that the module's accessory types give for its slot: with infeed for the first
    /// module of a load group, without otherwise.
    /// </summary>
    public static void AddBaseUnit(Device targetDevice, Module module, Slot slot, List<string> articleGroups,
        IProductService productService, ISolutionGraph migratedSolutionGraph, CultureInfo cultureInfo, bool isFirst)
    {
        var baseUnit = GetBaseUnit(targetDevice, module.Mlfb, slot, productService, isFirst);
        if (string.IsNullOrEmpty(baseUnit))
        {
            GLog.Info(new object(), $"  --> no base unit found for {module.Mlfb} ({string.Join(", ", articleGroups ?? new List<string>())})");
            return;
        }

        module.Add(SolutionFactory.CreateAccessory(baseUnit), migratedSolutionGraph);
    }

    /// <summary>
    /// The base unit that the module's accessory types offer for the slot (without infeed where one is offered).
    /// </summary>
    public static string GetBaseUnitByAccessoryGroup(Device targetDevice, string moduleMlfb, Slot slot,
        IProductService productService, ISolutionGraph migratedSolutionGraph)
    {
        return GetBaseUnit(targetDevice, moduleMlfb, slot, productService, false);
    }

    private static string GetBaseUnit(Device targetDevice, string moduleMlfb, Slot slot, IProductService productService, bool withInfeed)
    {
        var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
        var baseUnits = accessoryTypeService.CalculateAccessoryMlfbs(targetDevice, slot, moduleMlfb)
            .Where(mlfb => Et200SpHelper.IsBaseUnit(productService, mlfb))
            .Distinct()
            .ToList();

        return baseUnits.FirstOrDefault(mlfb => Et200SpHelper.HasInfeed(productService, mlfb) == withInfeed)
               ?? baseUnits.FirstOrDefault();
    }

    /// <summary>
    /// True when one of the order numbers is an I/O module.
    /// </summary>
    public static bool IsSomeKindOfIoModule(IProductService productService, IEnumerable<string> mlfbs)
    {
        return mlfbs.Any(mlfb => Et200SpHelper.IsIoModule(productService, mlfb));
    }

    /// <summary>
    /// How many target I/O modules carry all signals of the grouped source modules (at least one).
    /// </summary>
    public static int CalculateRequiredIoModuleCount(IEnumerable<Article> sourceArticles, IProductService productService,
        IEnumerable<string> targetMlfbs, InfoManager infoManager)
    {
        var sourceList = sourceArticles.ToList();
        var sourceSignals = sourceList.Sum(article => Et200SHelper.GetSignalCounts(productService, article.Mlfb).Max());
        var targetSignals = targetMlfbs.Where(mlfb => Et200SpHelper.IsIoModule(productService, mlfb))
            .Select(mlfb => Et200SHelper.GetSignalCounts(productService, mlfb).Max())
            .DefaultIfEmpty(0)
            .Max();

        if (targetSignals <= 0)
        {
            GLog.Info(new object(), $"  --> target module has no signal count, {sourceList.Count} module(s) kept");
            return Math.Max(1, sourceList.Count);
        }

        return Math.Max(1, (int)Math.Ceiling(sourceSignals / (double)targetSignals));
    }
}

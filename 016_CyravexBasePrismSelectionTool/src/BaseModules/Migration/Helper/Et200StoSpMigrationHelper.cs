/*
 * Migrates an ET200_S source device into a new ET200_SP device in a separate solution graph, with
 * MigrateDevice as the only public entry besides SummarizeByCriteria. After validating the inputs,
 * MigrateDevice bundles everything into an Et200StoSpMigrationMetaData object that every private
 * step reads and that InternalMigrate completes by setting the target device. Plugged modules are
 * handled first. They are filtered, grouped into similar modules, reduced to target article
 * numbers with a repeat count, plugged into one new rack, and then given base-unit accessories.
 * Unplugged articles are handled after that, by adding their mapped targets directly to the
 * device. Anything without a mapping is reported as a warning through the shared InfoManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.Logging;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Collections.Generic;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.ServiceLocation;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

using Et200SHelper = Cyravex.Business.SelectionTool.Specific.IoSystems.S.Helper;

#pragma warning disable CA1873 // Evaluation of this argument is computationally expensive and unconditionally logged. Check log level before evaluating the argument.

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
   public class Et200StoSpMigrationHelper
   {
      /// <summary>
      /// Adds base units in the load-group mode. A slot gets one only when it holds a migrated
      /// module, its source article had at least one accessory in the source graph, and the module
      /// is not an interface module. The last argument of AddBaseUnit is true only for the first
      /// call that actually runs. Skipped tuples do not use up that flag.
      /// </summary>
      private static void CreateBuByLoadGroups(Et200StoSpMigrationMetaData metaData, IEnumerable<Tuple<Article, Slot>> relations)
      {
         if (relations is null)
         {
            return;
         }

         var isFirst = true;
         foreach (var tuple in relations)
         {
            var module = tuple.Item2.PluggedModule(metaData.MigratedGraph);

            if (null == module)
            {
               continue;
            }

            var accessories = tuple.Item1.GetAccessories(metaData.SourceGraph);

            if (accessories is null || !accessories.Any())
            {
               continue;
            }

            // The group names are read for the migrated module's article number, not for the
            // source article's.
            var articleGroups = metaData.ProductService.GetArticleGroupNames(module.Mlfb).ToList();

            if (!RequiresBaseUnit(articleGroups))
            {
               continue;
            }

            ArticleMigrationHelper.AddBaseUnit(metaData.TargetDevice, module, tuple.Item2, articleGroups, metaData.ProductService, metaData.MigratedGraph, metaData.CurrentCulture, isFirst);
            if (isFirst)
            {
               isFirst = false;
            }
         }
      }

      private static bool RequiresBaseUnit(ICollection<string> articleGroups)
      {
         // Interface modules and DP master interfaces are the only modules that never receive a
         // base unit in either mode.
         return !articleGroups.Contains("Interfacemodule") && !articleGroups.Contains("DpMasterInterface");
      }

      /// <summary>
      /// Picks a base unit per migrated module in the optimized mode, using the user's partially
      /// optimized options. Power modules, motor starters and 230V modules take the AddBaseUnit
      /// path. Every other module is given one base unit, chosen by property filter from the
      /// ET200_SP BaseUnit catalogue. Load-group options that are still left after the loop are
      /// turned into extra modules behind the last slot.
      /// </summary>
      private static void CreateBuBySelectionStructure(Et200StoSpMigrationMetaData metaData, IEnumerable<Tuple<Article, Slot>> relations)
      {
         if (relations is null)
         {
            return;
         }

         var migrationOptionAnalogWithTemp = metaData.UserInputs.GetKeyValueAsBoolean(Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp);
         var migrationOptionConnectionTypeDi = metaData.UserInputs.GetKeyValueAsInt32(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi);
         var migrationOptionConnectionTypeDo = metaData.UserInputs.GetKeyValueAsInt32(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo);
         var migrationOptionConnectionTypeAi = metaData.UserInputs.GetKeyValueAsBoolean(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi);
         var migrationOptionConnectionTypeAo = metaData.UserInputs.GetKeyValueAsBoolean(Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo);
         var migrationOptionLoadGroup = metaData.UserInputs.GetKeyValueAsInt32(Ids.MigrationOption_PartiallyOptimized_LoadGroup);
         // These two strings persist across iterations. A module that is not DI, DO, AI or AO
         // leaves addBackboneIm at the previous module's type, so it counts as the same type when
         // the load group start is decided.
         var previousModuleType = string.Empty;
         var addBackboneIm = string.Empty;
         // The relations are materialized once, because the loop, Any and Last all enumerate them.
         var tuples = relations as IList<Tuple<Article, Slot>> ?? relations.ToList();
         foreach (var tuple in tuples)
         {
            var module = tuple.Item2.PluggedModule(metaData.MigratedGraph);

            if (null == module)
            {
               continue;
            }

            var articleGroups = metaData.ProductService.GetArticleGroupNames(module.Mlfb).ToList();

            if (!RequiresBaseUnit(articleGroups))
            {
               continue;
            }

            if (articleGroups.Contains("PowermodulePmeFpm"))
            {
               ArticleMigrationHelper.AddBaseUnit(metaData.TargetDevice, module, tuple.Item2, articleGroups, metaData.ProductService, metaData.MigratedGraph, metaData.CurrentCulture, false);
               continue;
            }

            if (articleGroups.Contains("MotorStarter"))
            {
               ArticleMigrationHelper.AddBaseUnit(metaData.TargetDevice, module, tuple.Item2, articleGroups, metaData.ProductService, metaData.MigratedGraph, metaData.CurrentCulture, false);
               continue;
            }

            // The check tests whether any group name is a substring of the literal, not list
            // membership. Together with the next branch, every such module gets its base unit from
            // AddBaseUnit, whether failsafe or not, and skips the property-filter selection.
            if (articleGroups.Any("SupportsVoltageUpTo230V".Contains) && !metaData.ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool())
            {
               ArticleMigrationHelper.AddBaseUnit(metaData.TargetDevice, module, tuple.Item2, articleGroups, metaData.ProductService, metaData.MigratedGraph, metaData.CurrentCulture, false);
               continue;
            }
            if (articleGroups.Any("SupportsVoltageUpTo230V".Contains) && metaData.ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool())
            {
               ArticleMigrationHelper.AddBaseUnit(metaData.TargetDevice, module, tuple.Item2, articleGroups, metaData.ProductService, metaData.MigratedGraph, metaData.CurrentCulture, false);
               continue;
            }

            // These are the default filter values: no aux terminal, no temperature capture and
            // "Ohne" for Einspeisung. The branches below only switch individual keys to their
            // other value.
            var propertFilters = new Dictionary<string, string>();
            propertFilters.SetKeyValue("AuxTerminal", bool.FalseString);
            propertFilters.SetKeyValue("TemperatureCapture", bool.FalseString);
            propertFilters.SetKeyValue("Einspeisung", "Ohne");

            if (articleGroups.Contains("DigitalInput"))
            {
               addBackboneIm = "DigitalInput";
               // For digital modules the option is an integer, and only the value 3 requests an
               // aux terminal. For analog modules it is a nullable bool that counts as false when
               // unset.
               if (migrationOptionConnectionTypeDi == 3)
               {
                  propertFilters.SetKeyValue("AuxTerminal", bool.TrueString);
               }
            }

            if (articleGroups.Contains("DigitalOutput"))
            {
               addBackboneIm = "DigitalOutput";
               if (migrationOptionConnectionTypeDo == 3)
               {
                  propertFilters.SetKeyValue("AuxTerminal", bool.TrueString);
               }
            }

            if (articleGroups.Contains("AnalogInput"))
            {
               addBackboneIm = "AnalogInput";
               if (migrationOptionConnectionTypeAi.GetValueOrDefault())
               {
                  propertFilters.SetKeyValue("AuxTerminal", bool.TrueString);
               }
            }

            if (articleGroups.Contains("AnalogOutput"))
            {
               addBackboneIm = "AnalogOutput";
               if (migrationOptionConnectionTypeAo.GetValueOrDefault())
               {
                  propertFilters.SetKeyValue("AuxTerminal", bool.TrueString);
               }
            }

            // Temperature capture is requested only when the option is set and the module belongs
            // to one of ArticleGroup.AnalogModules.
            if (migrationOptionAnalogWithTemp.GetValueOrDefault() && ArticleGroup.AnalogModules.Any(articleGroups.Contains))
            {
               propertFilters.SetKeyValue("TemperatureCapture", bool.TrueString);
            }

            // Because of operator precedence, the condition is (options left and module type
            // changed) or group full. A full load group always forces "Mit" without using up an
            // option. Example: option 2 with modules DI, DI, DO gives "Mit" on the first DI (2→1)
            // and on the DO (1→0), but not on the second DI. An unset option compares false, so
            // then only a full group triggers "Mit".
            var isLoadGroupFull = CalculationServiceEt200Sp.CalculateLoadGroupIsFullTillModule(metaData.TargetDevice, metaData.MigratedGraph, module, metaData.ProductService);

            if (migrationOptionLoadGroup > 0 && addBackboneIm != previousModuleType || isLoadGroupFull)
            {
               propertFilters.SetKeyValue("Einspeisung", "Mit");
               migrationOptionLoadGroup--;
               previousModuleType = addBackboneIm;
            }

            // The first catalogue match left after MlfbFilterHelper.ExceptBaseOn is used. A relay
            // output module overrides that choice with a base unit derived from its accessory
            // group.
            var baseUnits = metaData.ProductService.GetArticlesByProperties("ET200_SP", "BaseUnit", default(EditionsFilterMode), propertFilters);
            var baseUnit = MlfbFilterHelper.ExceptBaseOn(metaData.ProductService, baseUnits).FirstOrDefault();

            if (articleGroups.Contains("DigitalOutputRelay"))
            {
               baseUnit = ArticleMigrationHelper.GetBaseUnitByAccessoryGroup(metaData.TargetDevice, module.Mlfb, tuple.Item2, metaData.ProductService, metaData.MigratedGraph);
            }

            // When no base unit is found, the module gets no accessory and no warning is logged.
            if (string.IsNullOrEmpty(baseUnit))
            {
               continue;
            }

            module.Add(SolutionFactory.CreateAccessory(baseUnit), metaData.MigratedGraph);
         }

         // Example: option 3 with modules DI, DI, DO leaves 1 after the loop, so one extra module
         // with a "Mit" base unit is placed after the last relation's slot.
         if (migrationOptionLoadGroup > 0 && tuples.Any())
         {
            DistributeRemainingInfeedBus(metaData, migrationOptionLoadGroup.Value, tuples.Last().Item2);
         }
      }

      /// <summary>
      /// Plugs minLoadgroupsCount copies of a fixed module article, starting at the slot after
      /// lastSlotWithModule. Each copy gets the first matching base unit with Einspeisung "Mit", no
      /// aux terminal and no temperature capture.
      /// </summary>
      private static void DistributeRemainingInfeedBus(Et200StoSpMigrationMetaData metaData, int minLoadgroupsCount, Slot lastSlotWithModule)
      {
         var slot = lastSlotWithModule.GetSuccessorSlot(metaData.MigratedGraph);

         for (int i = 0; i < minLoadgroupsCount; i++)
         {
            var bu = SolutionFactory.CreateModule("6ES7133-6CV15-1AM0");

            slot.Add(bu, metaData.MigratedGraph);

            var propertFilters = new Dictionary<string, string>();
            propertFilters.SetKeyValue("AuxTerminal", bool.FalseString);
            propertFilters.SetKeyValue("TemperatureCapture", bool.FalseString);
            propertFilters.SetKeyValue("Einspeisung", "Mit");

            var baseUnits = metaData.ProductService.GetArticlesByProperties("ET200_SP", "BaseUnit", default(EditionsFilterMode), propertFilters);
            var baseUnit = MlfbFilterHelper.ExceptBaseOn(metaData.ProductService, baseUnits).FirstOrDefault();

            if (string.IsNullOrEmpty(baseUnit))
            {
               continue;
            }
            bu.Add(SolutionFactory.CreateAccessory(baseUnit), metaData.MigratedGraph);
            slot = slot.GetSuccessorSlot(metaData.MigratedGraph);
         }
      }

      /// <summary>
      /// Removes from the caller's list, in place, the standard power modules and every article
      /// without a migration mapping. Only the unmapped articles produce a
      /// "Migration.NotMigratedNoMapping" warning. The removals are collected first, so the list is
      /// not changed while it is being enumerated.
      /// </summary>
      private static void FilterMigratableArticles(Et200StoSpMigrationMetaData metaData, IList<Article> articles)
      {
         if (articles is null || !articles.Any())
         {
            return;
         }

         var articlesToRemove = new List<Article>();

         foreach (var article in articles)
         {
            if (Et200MigrationHelper.IsStandardPowerModule(metaData.ProductService, article))
            {
               articlesToRemove.Add(article);
               continue;
            }

            // Only the presence of a mapping is checked here. The mapped article numbers are
            // looked up again later by SummarizeByMultiplier.
            var migratedArticleMlfb = ArticleMigrationHelper.GetMigratedArticleMlfb(metaData.MigrationMappings, article, metaData.TargetDevice, metaData.MigrationInfoManager).ToList();

            if (migratedArticleMlfb.Any())
            {
               continue;
            }

            metaData.MigrationInfoManager.AddWarning(metaData.TargetDevice, "Migration.NotMigratedNoMapping", article);
            articlesToRemove.Add(article);
         }

         articles.Remove(articlesToRemove);
      }

      /// <summary>
      /// Used in the optimized mode. It returns all plugged modules as one list, leaving out
      /// distance modules, brake controls and standard power modules. A null input gives null, not
      /// an empty list.
      /// </summary>
      private static IList<Article>? GetPluggedSourceArticles(IProductService productService, IEnumerable<Module>? pluggedArticles)
      {
         if (pluggedArticles is null)
         {
            return default;
         }

         List<string> ignoredArticleGroup = ["DistanceModule", "BrakeControl"];

         var filteredArticles = new List<Article>();

         foreach (var article in pluggedArticles)
         {
            if (productService.GetArticleGroupNames(article.Mlfb).Any(ignoredArticleGroup.Contains)
                || Et200MigrationHelper.IsStandardPowerModule(productService, article))
            {
               continue;
            }

            filteredArticles.Add(article);
         }

         return filteredArticles;
      }

      /// <summary>
      /// Used in the non-optimized mode. The first interface module becomes a group of its own,
      /// followed by one list per load group that the source calculation service reports. Modules
      /// with the interface module's article number are removed from those lists. Without an
      /// interface module the result is empty, and MigratePluggedArticles then stops before
      /// creating a rack.
      /// </summary>
      private static IEnumerable<IList<Article>?> GetPluggedSourceArticlesGroupByLoadGroups(Et200StoSpMigrationMetaData metaData, IEnumerable<Module>? pluggedArticles)
      {
         var loadGroups = new List<IList<Article>?>();

         var imModule = pluggedArticles.FirstOrDefault(article => metaData.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));

         if (null == imModule)
         {
            return loadGroups;
         }

         loadGroups.Add([imModule]);

         var loadGroupsFromSource = CalculationServiceEt200S.GetLoadGroups(metaData.SourceDevice, metaData.SourceGraph, metaData.ProductService);

         loadGroups.AddRange(loadGroupsFromSource.Select(loadGroup => loadGroup.Modules.Where(article => article.Mlfb != imModule.Mlfb).ToList<Article>()));

         return loadGroups;
      }

      /// <summary>
      /// An accessory that comes before any module in the same mapping is dropped without a
      /// message.
      /// </summary>
      private static void HandleMigratedAccessory(Et200StoSpMigrationMetaData metaData, Module? previousModule, Article article)
      {
         if (null == previousModule)
         {
            return;
         }

         previousModule.Add((article as Accessory)!, metaData.MigratedGraph);
      }

      /// <summary>
      /// Records the slot against the source article, so base units can later be chosen per slot.
      /// Property defaults are set even when plugging returned no slot.
      /// </summary>
      private static void HandleMigratedModule(Et200StoSpMigrationMetaData metaData, Rack targetRack, Article article, ICollection<Tuple<Article, Slot>> involvedSlots, Tuple<Article, IList<string>, int> articleRelation)
      {
         var slot = Et200MigrationHelper.PlugArticleEt200(metaData.ProductService, metaData.MigratedGraph, targetRack, article, metaData.TargetDevice, metaData.MigrationInfoManager);

         if (null != slot)
         {
            involvedSlots.Add(new Tuple<Article, Slot>(articleRelation.Item1, slot));
         }

         SetPropertyDefaultValues(metaData, article);
      }

      /// <summary>
      /// Runs the whole migration. It creates the target device and registers it both on the
      /// metadata and as the InfoManager's current target before any later step runs, because every
      /// later step reads metaData.TargetDevice. Plugged modules are migrated before unplugged
      /// articles.
      /// </summary>
      private static void InternalMigrate(Et200StoSpMigrationMetaData? metaData)
      {
         if (metaData is null)
         {
            return;
         }

         var targetDevice = SolutionFactory.CreateDevice(metaData.TargetDeviceName, metaData.TargetDeviceType);

         metaData.MigratedGraph.AddDevice(metaData.TargetProject, targetDevice);

         metaData.TargetDevice = targetDevice;
         metaData.MigrationInfoManager.CurrentMigrationTarget = targetDevice;

         if (null == metaData.TargetDevice)
         {
            metaData.MigrationInfoManager.AddError(metaData.SourceDevice, "Migration.NotMigratedUnpluggedArticle", default);
            return;
         }

         // Only a truthy Failsafe value is copied. Otherwise the target keeps whatever the new
         // device already holds.
         CopyFailsafePropertyToTarget(metaData);
         metaData.MigrationInfoManager.AddLogging(targetDevice, metaData.SourceDevice);

         // 1st Step - Migrate all plugged ET200S modules

         var pluggedArticles = metaData.SourceDevice.GetArticlesPluggedInRacks<Module>(metaData.SourceGraph);

         MigratePluggedArticles(metaData, pluggedArticles);

         // 2nd Step - Migrate all unplugged ET200S modules

         var allUnpluggedArticles = metaData.SourceDevice.GetArticlesUnpluggedWithOrderOnly<Article>(metaData.SourceGraph, true);

         // Racks are excluded, because the target rack has already been created for the plugged
         // modules.
         MigrateUnpluggedArticles(metaData, allUnpluggedArticles.Where(article => article is not Rack));
      }

      private static void CopyFailsafePropertyToTarget(Et200StoSpMigrationMetaData metaData)
      {
         var failsafeProperty = metaData.SourceDevice["Failsafe"] as string;

         if (failsafeProperty.IsTruthy())
         {
            metaData.TargetDevice["Failsafe"] = failsafeProperty;
         }
      }

      /// <summary>
      /// Decides whether compareArticle can be grouped with baseArticle. Equal article numbers are
      /// grouped only when the motor-starter check fails and the terminal modules match. Different
      /// article numbers must share the electronic module type, failsafe type and HiFeature type.
      /// Power modules, motor starters and analog inputs never merge. Digital modules also need the
      /// same voltage, and digital outputs need the same output current.
      /// </summary>
      private static bool IsSameArticle(IProductService productService, ISolutionGraph sourceGraph, Article baseArticle, Article compareArticle)
      {
         ArgumentNullException.ThrowIfNull(baseArticle);
         ArgumentNullException.ThrowIfNull(compareArticle);

         // An equal article number alone is not enough: matching motor starters are never merged,
         // and otherwise the result depends on whether the terminal modules match in the source
         // graph.
         if (baseArticle.Mlfb == compareArticle.Mlfb)
         {
            if (Et200SHelper.SameMotorStarterModule(productService, baseArticle, compareArticle))
            {
               return false;
            }
            return Et200SHelper.SameTerminalModule(productService, sourceGraph, baseArticle, compareArticle);
         }

         // This call also supplies moduleType, which the type-specific checks below read.
         if (!Et200SHelper.SameElectronicModuleType(productService, baseArticle, compareArticle, out var moduleType))
         {
            return false;
         }

         if (productService.IsMemberOfArticleGroup(compareArticle.Mlfb, "PowermodulePmeFpm"))
         {
            return false;
         }

         if (moduleType == "MotorStarter")
         {
            return false;
         }

         if (moduleType == "AnalogInput")
         {
            return false;
         }

         if (!Et200SHelper.SameFailSafeType(productService, baseArticle, compareArticle))
         {
            return false;
         }

         if (moduleType == "DigitalInput" || moduleType == "DigitalOutput")
         {
            if (!Et200SHelper.SameVoltage(productService, baseArticle, compareArticle))
            {
               return false;
            }
         }

         if (moduleType == "DigitalOutput" && !Et200SHelper.SameDigitalOutputCurrent(productService, baseArticle, compareArticle))
         {
            return false;
         }

         if (!Et200SHelper.SameHiFeatureType(productService, baseArticle, compareArticle))
         {
            return false;
         }

         if ((moduleType == "AnalogInput" || moduleType == "AnalogOutput") && !Et200SHelper.SameHiSpeed(productService, baseArticle, compareArticle))
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Runs the four per-group steps for the plugged modules. All groups share one target rack,
      /// created once, so each later group is plugged into the slots after the earlier groups. The
      /// optimized option also decides whether base units are chosen by selection structure or by
      /// load groups.
      /// </summary>
      private static void MigratePluggedArticles(Et200StoSpMigrationMetaData metaData, IEnumerable<Module>? pluggedArticles)
      {
         var optimize = ModelQueryHelper.GetBoolValue(metaData.OptionGroups, Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized);
         IList<IList<Article>?> articlesGroupByLoadgroup = new List<IList<Article>?>();

         if (optimize)
         {
            // In optimized mode there is exactly one group, holding every eligible plugged module.
            // Otherwise there is one group per source load group, headed by the interface module.
            articlesGroupByLoadgroup.Add(GetPluggedSourceArticles(metaData.ProductService, pluggedArticles));
         }
         else
         {
            articlesGroupByLoadgroup = GetPluggedSourceArticlesGroupByLoadGroups(metaData, pluggedArticles).ToList();
         }

         if (!articlesGroupByLoadgroup.Any())
         {
            return;
         }

         var targetRack = Et200MigrationHelper.CreateRackAndSlots(metaData.TargetDeviceType, metaData.ProductService, metaData.MigratedGraph, metaData.TargetDevice);

         foreach (var loadGroup in articlesGroupByLoadgroup)
         {
            // 1st - Filter out standard power modules and modules without a migration mapping

            FilterMigratableArticles(metaData, loadGroup);

            // 2nd Step - Sort/Filter all Modules of the load group by carry forward the first unit of every possible combinations

            var summarizedModules = SummarizeByCriteria(metaData.ProductService, metaData.SourceGraph, loadGroup, optimize);

            // 3rd Step - Summarize all identical modules (analog m with temp, digital count etc.)

            var summarizedArticles = SummarizeByMultiplier(metaData, summarizedModules);

            // 4th Step - Plugg the Modules

            var involvedSlots = PlugModulesToRack(metaData, targetRack, summarizedArticles);

            if (optimize)
            {
               CreateBuBySelectionStructure(metaData, involvedSlots);
            }
            else
            {
               CreateBuByLoadGroups(metaData, involvedSlots);
            }
         }
      }

      /// <summary>
      /// Maps each source accessory of an unplugged article and adds the mapped accessories to
      /// targetModule. A missing mapping is warned against the target device. A mapped article that
      /// is not an Accessory is warned against the source device and skipped.
      /// </summary>
      private static void MigrateSubUnpluggedArticles(Et200StoSpMigrationMetaData metaData, Module targetModule, IEnumerable<Accessory>? accessories)
      {
         if (accessories is null)
         {
            return;
         }

         foreach (var accessory in accessories)
         {
            var targetAccessoryMlfb = ArticleMigrationHelper.GetMigratedArticleMlfb(metaData.MigrationMappings, accessory, metaData.TargetDevice, metaData.MigrationInfoManager).ToList();

            if (!targetAccessoryMlfb.Any())
            {
               metaData.MigrationInfoManager.AddWarning(metaData.TargetDevice, "Migration.NotMigratedNoMapping", accessory);
               continue;
            }

            var targetArticles = targetAccessoryMlfb.Select(newMlfb => ArticleMigrationHelper.CreateNewArticle(metaData.ProductService, newMlfb));

            foreach (var targetArticle in targetArticles)
            {
               if (targetArticle is not Accessory targetAccessory)
               {
                  metaData.MigrationInfoManager.AddWarning(metaData.SourceDevice, "Migration.NotMigratedUnpluggedArticle", accessory);
                  continue;
               }

               targetModule.Add(targetAccessory, metaData.MigratedGraph);
            }
         }
      }

      /// <summary>
      /// Adds the mapped targets of each unplugged source article directly to the target device,
      /// without a rack. previousModule is kept across source articles, so a mapped accessory
      /// attaches to the last module created, even if that module came from an earlier source
      /// article. It is dropped when no module has been created yet.
      /// </summary>
      private static void MigrateUnpluggedArticles(Et200StoSpMigrationMetaData? metaData, IEnumerable<Article>? unpluggedArticles)
      {
         if (metaData is null)
         {
            return;
         }

         if (unpluggedArticles is null)
         {
            return;
         }

         Module? previousModule = null;

         foreach (var unpluggedArticle in unpluggedArticles)
         {
            var targetMlfbs = ArticleMigrationHelper.GetMigratedArticleMlfb(metaData.MigrationMappings, unpluggedArticle, metaData.TargetDevice, metaData.MigrationInfoManager).ToList();

            if (!targetMlfbs.Any())
            {
               metaData.MigrationInfoManager.AddWarning(metaData.TargetDevice, "Migration.NotMigratedNoMapping", unpluggedArticle);
               continue;
            }

            foreach (var targetArticle in targetMlfbs.Select(targetMlfb => ArticleMigrationHelper.CreateNewArticle(metaData.ProductService, targetMlfb)))
            {
               if (targetArticle is Module migratedModule)
               {
                  previousModule = migratedModule;
                  metaData.TargetDevice.Add(targetArticle, metaData.MigratedGraph);
               }

               if (targetArticle is Accessory accessory && null != previousModule)
               {
                  previousModule.Add(accessory, metaData.MigratedGraph);
               }

               if (targetArticle is not Module module)
               {
                  continue;
               }

               // The source article's own accessories are migrated onto every module its mapping
               // creates. A mapping that yields two modules therefore duplicates those
               // accessories.
               MigrateSubUnpluggedArticles(metaData, module, unpluggedArticle.GetAccessories(metaData.SourceGraph));
            }
         }
      }

      /// <summary>
      /// Expands each summarized entry into target articles. Its list of article numbers is created
      /// Item3 times, with accessories attached to the module created just before them in the same
      /// pass. A failed creation stops the rest of that pass but not the remaining passes. The
      /// result pairs every plugged slot with the representative source article.
      /// </summary>
      private static IEnumerable<Tuple<Article, Slot>> PlugModulesToRack(Et200StoSpMigrationMetaData metaData, Rack targetRack, IEnumerable<Tuple<Article, IList<string>, int>> summarizedArticles)
      {
         List<Tuple<Article, Slot>> involvedSlots = [];

         foreach (var articleRelation in summarizedArticles)
         {
            for (var i = 0; i < articleRelation.Item3; i++)
            {
               // previousModule is reset for every pass, so an accessory never attaches to a
               // module from an earlier pass.
               Module? previousModule = null;
               foreach (var mlfb in articleRelation.Item2)
               {
                  var article = ArticleMigrationHelper.CreateNewArticle(metaData.ProductService, mlfb);

                  if (null == article)
                  {
                     GLog.Info("Article could not be created during migration", (object)mlfb);
                     break;
                  }

                  metaData.MigrationInfoManager.AddLogging(article, articleRelation.Item1);

                  GLog.Info(new object(), "Migrating article(s):  " + articleRelation.Item1.Mlfb);

                  // The string comparison also matches later entries with the same article number
                  // as the first, so those entries also receive migration info.
                  if (mlfb == articleRelation.Item2.First())
                  {
                     ArticleMigrationHelper.AddMigrationInfoForMigratedArticle(article, articleRelation.Item1, metaData.MigrationMappings, metaData.MigrationInfoManager);
                  }

                  if (article is Accessory)
                  {
                     HandleMigratedAccessory(metaData, previousModule, article);
                  }
                  else if (article is Module)
                  {
                     previousModule = article as Module;
                     HandleMigratedModule(metaData, targetRack, article, involvedSlots, articleRelation);
                  }
               }
            }
         }
         return involvedSlots;
      }

      /// <summary>
      /// Fills in default values for target properties that the ET200_SP property filter lists but
      /// the article does not yet have. Existing values are kept. A missing filter for the device
      /// type throws. EquipmentLabel is always removed at the end, including when it was just set
      /// as a default.
      /// </summary>
      private static void SetPropertyDefaultValues(Et200StoSpMigrationMetaData metaData, Article? article)
      {
         var filter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(metaData.TargetDeviceType)
                      ?? throw new Exception("article property filter is not set.");

         PropertyGridKeyValueContainer propertyGridKeyValueContainer = filter.GetFilteredPropertyItems(
            article: article,
            solutionGraph: metaData.MigratedGraph,
            productService: metaData.ProductService,
            identifierService: ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());

         if (propertyGridKeyValueContainer.PropertyGridItems is null)
         {
            return;
         }

         foreach (var propertyGridItem in propertyGridKeyValueContainer.PropertyGridItems)
         {
            if (null == article!.GetProperty(propertyGridItem.SettingName))
            {
               article.SetProperty(propertyGridItem.SettingName, propertyGridItem.DefaultValue, true);
            }
         }

         article!.RemoveProperty("EquipmentLabel");
      }

      /// <summary>
      /// Groups articles in input order, keyed by the first article of each group. In optimized
      /// mode a new article joins the first group whose key IsSameArticle accepts; otherwise it
      /// starts a new group. Without optimization every article forms its own group, so the source
      /// order and count are kept.
      /// </summary>
      public static Dictionary<Article, IList<Article>> SummarizeByCriteria(IProductService productService, ISolutionGraph sourceGraph, IEnumerable<Article> articles, bool optimize)
      {
         var summarizedModules = new Dictionary<Article, IList<Article>>();

         foreach (var article in articles)
         {
            var hasModule = false;

            if (optimize)
            {
               foreach (var summarizedModule in summarizedModules)
               {
                  // Only the group key is compared, not every member, so grouping depends on which
                  // article came first.
                  if (!IsSameArticle(productService, sourceGraph, summarizedModule.Key, article))
                  {
                     continue;
                  }

                  summarizedModule.Value.Add(article);
                  hasModule = true;
                  break;
               }
            }

            if (!hasModule)
            {
               summarizedModules.Add(article, new List<Article> { article });
            }
         }

         return summarizedModules;
      }

      /// <summary>
      /// Turns each group into one tuple of representative source article, mapped target article
      /// numbers and a repeat count. The representative is the member with the highest signal
      /// count, so a group with counts 4, 8 and 2 is mapped through the 8-count article. An article
      /// reporting more than one positive signal count throws.
      /// </summary>
      private static IEnumerable<Tuple<Article, IList<string>, int>> SummarizeByMultiplier(Et200StoSpMigrationMetaData metaData, Dictionary<Article, IList<Article>>? summarizedGroupedArticles)
      {
         var summarizedArticles = new List<Tuple<Article, IList<string>, int>>();

         foreach (var summarizedModule in summarizedGroupedArticles)
         {
            if (summarizedModule.Value is null || !summarizedModule.Value.Any())
            {
               continue;
            }

            var artSignalCounts = new Dictionary<Article, int>();

            foreach (var summarizedArticle in summarizedModule.Value)
            {
               var signalCounts = Et200SHelper.GetSignalCounts(metaData.ProductService, summarizedArticle.Mlfb).ToList();

               if (signalCounts.Count(signalCount => signalCount > 0) > 1)
               {
                  throw new Exception("A ET 200S article has more than one number of signalcounts.");
               }

               artSignalCounts.Add(summarizedArticle, signalCounts.Max());
            }

            var summarizedGroupedArticle = artSignalCounts.OrderByDescending(item => item.Value).Select(item => item.Key).ToList();

            var targetMlfb = ArticleMigrationHelper.GetMigratedArticleMlfb(metaData.MigrationMappings, summarizedGroupedArticle.First(), metaData.TargetDevice, metaData.MigrationInfoManager).ToArray();
            if (!targetMlfb.Any())
            {
               metaData.MigrationInfoManager.AddWarning(metaData.TargetDevice, "Migration.NotMigratedNoMapping", summarizedGroupedArticle.First());
               continue;
            }

            var multiplier = 1; // für den Fall, dass es sich um nicht zählbare Artikel handelt

            // Non-IO targets keep a repeat count of 1. IO targets use the calculated module count
            // for the whole group, but never less than 1.
            if (ArticleMigrationHelper.IsSomeKindOfIoModule(metaData.ProductService, targetMlfb))
            {
               var requiredModuleCount = ArticleMigrationHelper.CalculateRequiredIoModuleCount(summarizedGroupedArticle, metaData.ProductService, targetMlfb, metaData.MigrationInfoManager);
               multiplier = Math.Max(multiplier, requiredModuleCount);
            }

            summarizedArticles.Add(new Tuple<Article, IList<string>, int>(summarizedGroupedArticle.First(), targetMlfb, multiplier));
         }

         return summarizedArticles;
      }

      /// <summary>
      /// Public entry point. The target must be ET200_SP and the source ET200_S. Null or empty
      /// arguments throw before any change is made to the migrated graph. migrationMappings is the
      /// only reference argument allowed to be null.
      /// </summary>
      public static void MigrateDevice(OptionGroupsFact optionGroupsFact, string targetDeviceType, string? targetDeviceName, IProductService productService, InfoManager migrationInfoManager, Device sourceDevice,
         ISolutionGraph sourceGraph, ISolutionGraph migratedGraph, Project targetProject, Dictionary<string, MigrationTargetInfo>? migrationMappings,
         CultureInfo currentCulture, IProductApplicationService productApplicationService)
      {
         ArgumentNullException.ThrowIfNull(optionGroupsFact);

         if (string.IsNullOrEmpty(targetDeviceType))
         {
            throw new ArgumentNullException(nameof(targetDeviceType));
         }

         if (targetDeviceType != "ET200_SP")
         {
            throw new Exception("target device is not from type of et200sp.");
         }

         if (string.IsNullOrEmpty(targetDeviceName))
         {
            throw new ArgumentNullException(nameof(targetDeviceName));
         }

         ArgumentNullException.ThrowIfNull(productService);
         ArgumentNullException.ThrowIfNull(migrationInfoManager);
         ArgumentNullException.ThrowIfNull(sourceDevice);

         if (sourceDevice.DeviceTypeId != "ET200_S")
         {
            throw new Exception("source device is not from type of et200s.");
         }

         ArgumentNullException.ThrowIfNull(sourceGraph);
         ArgumentNullException.ThrowIfNull(migratedGraph);
         ArgumentNullException.ThrowIfNull(targetProject);
         ArgumentNullException.ThrowIfNull(currentCulture);
         ArgumentNullException.ThrowIfNull(productApplicationService);

         // The metadata object created here is the shared state passed through every private step.
         // TargetDevice is filled in later by InternalMigrate.
         InternalMigrate(new Et200StoSpMigrationMetaData
         {
            CurrentCulture = currentCulture,
            MigratedGraph = migratedGraph,
            MigrationInfoManager = migrationInfoManager,
            MigrationMappings = migrationMappings,
            OptionGroups = optionGroupsFact.OptionGroups,
            ProductService = productService,
            SourceDevice = sourceDevice,
            SourceGraph = sourceGraph,
            TargetDeviceName = targetDeviceName,
            TargetDeviceType = targetDeviceType,
            TargetProject = targetProject,
            ProductApplicationService = productApplicationService
         });
      }
   }
}

/*
 * Assigns a power supply's consumers that are not yet selectively hedged to selectivity modules in
 * the configurator model. AutoConnect first runs the CanAutoConnect checks. Inside one model
 * transaction, it then fills the free channels of modules already in the model. For consumers
 * still left over, it asks the selectivity module manager for further modules, adds them as new
 * units up to the product line's module limit, and assigns the rest to them. Several helpers
 * return lazy sequences with side effects on the model, so when and how often they are enumerated
 * matters.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public class SelectiveHedgingConsumerConnector : ISelectiveHedgingConsumerConnector
    {
        private readonly IUserSelectionConfiguratorCore _core;

        private readonly IProductService _productService;
        private readonly ISelectivityModuleManager _selectivityModuleManager;
        /// <summary>
        /// When true, a consumer's assignment stores the module's tree id (see GetTreeId);
        /// otherwise it stores the Id of the module's article number option. Occupied-channel
        /// lookups use the same choice, so the counts match the stored assignments.
        /// </summary>
        private readonly bool _useTreeId;

        public SelectiveHedgingConsumerConnector(ISelectivityModuleManager selectivityModuleManager,
                                                 IUserSelectionConfiguratorCore core,
                                                 IProductService productService,
                                                 bool useTreeId)
        {
            _selectivityModuleManager = selectivityModuleManager;
            _productService = productService;
            _core = core;
            _useTreeId = useTreeId;
        }

        /// <summary>
        /// When a check fails, this returns AutoConnectFailed with that check's message id and
        /// opens no transaction.
        /// </summary>
        public IAutoConnectResult AutoConnect()
        {
            var transactionOpened = false;
            try
            {
                if(CanAutoConnect(out var messageId) == false)
                {
                    return new AutoConnectFailed(messageId);
                }

                _core.OpenTransaction();
                // The flag lets the catch block close only a transaction that this call opened.
                transactionOpened = true;

                var unconnectedConsumers = GetNotSelectivelyHedgedConsumers();
                // Consumers that got no free existing channel are passed on. The result is lazy
                // but is read only after all assignments of this step are done.
                unconnectedConsumers = ConnectExistingSelectivityModulesWith(unconnectedConsumers);
                ConnectNewlyCreatedSelectivityModulesWith(unconnectedConsumers);

                // Cleared before CloseTransaction so that, if closing throws, the catch block does
                // not close the transaction a second time.
                transactionOpened = false;
                _core.CloseTransaction();

                return new AutoConnectSuccess();
            }
            catch(Exception ex)
            {
                // Any exception, including one thrown by the checks, is logged and turned into a
                // failure result with a fixed message id.
                GLog.Error(this, new PsuAssistantException("Auto connection with Selectivity modules failed.", ex));
                if(transactionOpened)
                {
                    _core.CloseTransaction();
                }
                return new AutoConnectFailed("PsuAssistant.Selectivity.AutoConnectionFailed");
            }
        }

        private bool IsAutoConnectAvailable()
        {
            var selectedPsu = StructureHelper.GetSelectedPowerSupply(_core.Model);
            var psuOutputCurrent = _productService.GetArticlePropertyValue(selectedPsu, "OutputCurrent");
            // Auto connection is offered only when the selected supply's output current property
            // is at least 2.5.
            return psuOutputCurrent.AsDouble() >= 2.5;
        }

        /// <summary>
        /// Assigns each consumer, in input order, to the first module that still has a free channel
        /// and whose per-channel current is at least the consumer's consumption. It returns the
        /// consumers that found no module. OutputsCount is read as the channels available to this
        /// call. Example: module A has 2 channels of 3 and module B has 4 channels of 10; consumers
        /// 5, 1, 2, 1 go to B, A, A, B, because A is too weak for 5 and full for the last one.
        /// </summary>
        private IEnumerable<IConsumer> AddConsumersToSelectivityModules(IEnumerable<ISelectivityModule> selectivityModules,
                                                                       IEnumerable<IConsumer> unconnectedConsumers)
        {
            // Enumerates a lazy source exactly once. For newly created modules, this is the moment
            // their units are added to the model. It also keeps the same objects for the
            // ReferenceEquals lookup below.
            var modules = selectivityModules?.ToList() ?? new List<ISelectivityModule>();
            var consumers = unconnectedConsumers.ToList();

            var connectedConsumerList = new List<IConsumer>();
            // usedChannels[i] counts the consumers assigned to modules[i] during this call.
            var usedChannels = new int[modules.Count];

            foreach(var consumer in consumers)
            {
                // Only modules whose own channels are not yet used up are offered, so each
                // module receives at most as many consumers as it has free channels.
                var freeModules = modules.Where((module, index) => usedChannels[index] < module.OutputsCount.AsInt());
                // With 0 connected consumers, the channel-sum test passes for every free module,
                // so only the per-channel current decides.
                var target = GetTargetSelectivityModule(freeModules, 0, consumer);
                if(target == null)
                {
                    // A consumer that no module can carry stays in the returned set.
                    continue;
                }

                var consumerOption = StructureHelper.GetSelectiveHedgingAssignmentOption(_core.Model, consumer.Option);
                consumerOption.Value = _useTreeId ? GetTreeId(target) : target.Option.Id;
                connectedConsumerList.Add(consumer);
                // Looked up by reference, since each module object keeps its own channel count.
                usedChannels[modules.FindIndex(module => ReferenceEquals(module, target))]++;
            }

            // Lazy: evaluated when the caller enumerates it, after the loop has filled
            // connectedConsumerList.
            return consumers.Where(consumer => connectedConsumerList.Contains(consumer) == false);
        }

        private bool AllConsumersSelectiveHedged()
        {
            var notConnected = GetNotSelectivelyHedgedConsumers();
            return notConnected.Any() == false;
        }

        private bool AreThereNoPossibleSelectivityModules()
        {
            var selectedPsu = StructureHelper.GetSelectedPowerSupply(_core.Model);
            var notSelectivelyHedgedConsumers = GetNotSelectivelyHedgedConsumers().ToList();
            var modules = _selectivityModuleManager.GetPossibleSelectivityModules(selectedPsu,
                notSelectivelyHedgedConsumers.Select(consumer => consumer.CurrentConsumption));
            return modules.Any() == false;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, setting messageId for
        /// it. The first check fails without setting a message id. Some checks read existing
        /// modules through GetExistingSelectivityModules, which can also change the model.
        /// </summary>
        public bool CanAutoConnect(out string messageId)
        {
            messageId = string.Empty;

            if (IsAutoConnectAvailable() == false)
            {
                return false;
            }

            if (AllConsumersSelectiveHedged())
            {
                messageId = "PsuAssistant.Selectivity.AllConsumersSelectivelyHedgedText";
                return false;
            }

            if (NoConsumersAssignToPsu())
            {
                messageId = "PsuAssistant.Selectivity.NoConsumersToConnectText";
                return false;
            }

            if (MaxPsu8600SelectiveHedgingAchieved())
            {
                messageId = "PsuAssistant.Selectivity.TooManyModulesForPsu8600Text";
                return false;
            }

            if (AreThereNoPossibleSelectivityModules())
            {
                messageId = "PsuAssistant.Selectivity.NoModuleForAutoConnectionFoundText";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lazy iterator. Each enumerated module adds one element to the selective hedging units
        /// list that excludes the PSU unit, sets its article number, and repoints module.Option to
        /// the new option so later assignments reference the new unit. Enumerating the result twice
        /// would add the units twice.
        /// </summary>
        private IEnumerable<ISelectivityModule> CreateSelectivityModulesInModel(IEnumerable<ISelectivityModule> modules)
        {
            var selectivityModuleUnits = StructureHelper.GetSelectiveHedgingUnitsWithoutPsuUnit(_core.Model);
            foreach (var module in modules)
            {
                var newUnit = _core.AddNewListElement(selectivityModuleUnits);
                var article = StructureHelper.GetArticleNumberOption(_core.Model, newUnit);
                article.Value = module.ArticleNumber;
                module.Option = article;
                yield return module;
            }
        }

        /// <summary>
        /// Limits new modules to the product line's MaxExtensionModulesCount minus the modules
        /// already in the non-PSU units. Without a product line or that property, nothing is
        /// limited. Example: a limit of 4 with 3 existing modules lets only the first new module
        /// through; a difference of zero or less lets none through.
        /// </summary>
        private IEnumerable<ISelectivityModule> FilterByMaxModulesCount(IEnumerable<ISelectivityModule> modules)
        {
            var productLineId = StructureHelper.GetCurrentProductLine(_core.Model, _productService);
            if (productLineId == null)
            {
                return modules;
            }

            var maxModulesCount = _productService.GetPropertyValueById(productLineId, "MaxExtensionModulesCount", false);
            if (maxModulesCount.IsNull)
            {
                return modules;
            }

            var units = StructureHelper.GetSelectiveHedgingUnitsWithoutPsuUnit(_core.Model);
            // Counted now, before any new unit is created. Reading existing modules may also fill
            // or remove empty units.
            var existingModulesCount = GetExistingSelectivityModules(units.Yield()).Count();
            var maxPossibleNewModules = maxModulesCount.AsInt() - existingModulesCount;

            return modules.Take(maxPossibleNewModules);
        }

        /// <summary>
        /// Lazily keeps only modules that still have channels not taken by assigned consumers, and
        /// overwrites OutputsCount with the free count; for example, 4 outputs with 1 assigned
        /// consumer becomes 3. The change affects only these module objects, which
        /// GetExistingSelectivityModules creates anew on each enumeration.
        /// </summary>
        private IEnumerable<ISelectivityModule> FilterHasFreeChannels(IEnumerable<ISelectivityModule> modules)
        {
            foreach(var module in modules)
            {
                var outputs = module.OutputsCount.AsInt();
                var occupiedCount = StructureHelper.GetAssignToSelectiveHedgingConsumers(_core.Model, _useTreeId ? GetTreeId(module) : module.Option.Id).Count();
                
                if (outputs > occupiedCount)
                {
                    module.OutputsCount = ValueWithUnit.Create(outputs - occupiedCount, Unit.Number);
                    yield return module;
                }
            }
        }
        /// <summary>
        /// Removes every occurrence of "." plus the option's name from its tree id. Example: TreeId
        /// "Root.Unit1.ArticleNumber" with name "ArticleNumber" gives "Root.Unit1".
        /// </summary>
        private static string GetTreeId(ISelectivityModule module)
        {
            return module.Option.TreeId.Replace("." + module.Option.Name, string.Empty);
        }

        private IEnumerable<ISelectivityModule> GetExistingSelectivityModules()
        {
            var selectivityModuleUnits = StructureHelper.GetSelectiveHedgingUnits(_core.Model);
            return GetExistingSelectivityModules(selectivityModuleUnits);
        }

        /// <summary>
        /// Builds one module per child unit of the given lists, looking up the per-channel current
        /// and channel count by article number. Empty units are filled or removed eagerly when this
        /// method is called. The final projection is lazy and creates new SelectivityModule objects
        /// on each enumeration.
        /// </summary>
        private IEnumerable<ISelectivityModule> GetExistingSelectivityModules(IEnumerable<UserSelectionConfiguratorList> options)
        {
            var unitList = options.SelectMany(item => UserSelectionConfiguratorListHelper.GetOrderedChildren(_core.Model, item))
                                  .ToList();

            var articleNumberOptions = unitList.Select(unit => StructureHelper.GetArticleNumberOption(_core.Model, unit));
            articleNumberOptions = CreateSelectivityModulesForEmptyUnits(unitList, articleNumberOptions);

            return articleNumberOptions.Select(module => new SelectivityModule(module.Value)
            {
                OutputCurrentPreChannel = GetOutputCurrentPerChannel(module.Value),
                OutputsCount = GetOutputsCount(module.Value),
                Option = module
            });
        }

        private IEnumerable<IConsumer> GetNotSelectivelyHedgedConsumers()
        {
            return StructureHelper.GetNotSelectivelyHedgedConsumers(_core.Model);
        }

        private ValueWithUnit GetOutputCurrentPerChannel(string articleNumber)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputCurrentPerChannel");
        }

        private ValueWithUnit GetOutputsCount(string articleNumber)
        {
            return _productService.GetArticlePropertyValue(articleNumber, "OutputsCount");
        }

        /// <summary>
        /// Sums channel counts while walking the modules. It returns the first module whose running
        /// total exceeds connectedConsumers and whose per-channel current covers the consumer, or
        /// null if none does. Example: with counts 2 and 4 and connectedConsumers 3, the first
        /// module is skipped (total 2) and the second can match (total 6).
        /// </summary>
        private ISelectivityModule GetTargetSelectivityModule(IEnumerable<ISelectivityModule> modules,
                                                              int connectedConsumers,
                                                              IConsumer consumer)
        {
            var previousChannelsSum = 0;
            foreach(var module in modules)
            {
                previousChannelsSum += module.OutputsCount.AsInt();
                if (previousChannelsSum > connectedConsumers &&
                    module.OutputCurrentPreChannel >= consumer.CurrentConsumption)
                {
                    return module;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies to a single product line id only, and reports whether the module limit is
        /// reached with every channel taken. If hedging sits on the PSU, modules come from all
        /// selective hedging units and the limit is raised by one; otherwise they come from the
        /// extension module units. Fewer modules than the limit, or any module with fewer assigned
        /// consumers than outputs, gives false.
        /// </summary>
        private bool MaxPsu8600SelectiveHedgingAchieved()
        {
            var productLine = StructureHelper.GetCurrentProductLine(_core.Model, _productService);
            if (productLine != "SitopPsu8600")
            {
                return false;
            }

            var maxModulesCount = _productService.GetPropertyValueById(productLine, "MaxExtensionModulesCount", false).AsInt();

            List<ISelectivityModule> selectivityModules;
            if(StructureHelper.IsSelectiveHedgingOnPsu(_core.Model))
            {
                selectivityModules = GetExistingSelectivityModules().ToList();
                maxModulesCount++;
            }
            else
            {
                var units = StructureHelper.GetCnxExtensionModulesUnits(_core.Model);
                selectivityModules = GetExistingSelectivityModules(units.Yield()).ToList();
            }
            
            if(selectivityModules.Count < maxModulesCount)
            {
                return false;
            }

            foreach(var module in selectivityModules)
            {
                var consumers = StructureHelper.GetAssignToSelectiveHedgingConsumers(_core.Model, _useTreeId ? GetTreeId(module) : module.Option.Id).Count();
                if(consumers < module.OutputsCount.AsInt())
                {
                    return false;
                }
            }

            return true;
        }

        private bool NoConsumersAssignToPsu()
        {
            return StructureHelper.GetAllAssignToPsuConsumers(_core.Model, null).Any() == false;
        }

        /// <summary>
        /// Fills only the free channels of modules already in the model and returns the consumers
        /// left over.
        /// </summary>
        private IEnumerable<IConsumer> ConnectExistingSelectivityModulesWith(IEnumerable<IConsumer> consumersToConnect)
        {
            var existingModules = GetExistingSelectivityModules();
            existingModules = FilterHasFreeChannels(existingModules);
            var unconnectedConsumers = AddConsumersToSelectivityModules(existingModules, consumersToConnect);
            return unconnectedConsumers;
        }

        /// <summary>
        /// Adds the modules needed for the remaining consumers, trimmed to the limit, and assigns
        /// those consumers. Consumers that still fit nowhere stay unassigned, because the returned
        /// set is discarded.
        /// </summary>
        private void ConnectNewlyCreatedSelectivityModulesWith(IEnumerable<IConsumer> consumersToConnect)
        {
            var selectedPsu = StructureHelper.GetSelectedPowerSupply(_core.Model);
            var consumerList = consumersToConnect.ToList();
            var modules = _selectivityModuleManager.GetNecessarySelectivityModules(selectedPsu,
                consumerList.Select(consumer => consumer.CurrentConsumption));
            modules = FilterByMaxModulesCount(modules);
            var newModules = CreateSelectivityModulesInModel(modules);
            AddConsumersToSelectivityModules(newModules, consumerList);
        }

        /// <summary>
        /// Fills units that have no article number when the valued units fall short of what the
        /// unhedged consumers need, then removes units still without one. Example: with 2 modules
        /// needed, 1 valued unit and 3 empty ones, the first 2 empty units are filled and the third
        /// is removed.
        /// </summary>
        private IEnumerable<UserSelectionConfiguratorOptionalString> CreateSelectivityModulesForEmptyUnits(IEnumerable<UserSelectionConfiguratorListElement> units, IEnumerable<UserSelectionConfiguratorOptionalString> modules)
        {
            var moduleList = modules.ToList();
            var emptyModules = moduleList.Where(module => module.HasValue == false).ToList();

            if (emptyModules.Any() == false)
            {
                return moduleList.Where(module => module.HasValue);
            }

            var selectedPsu = StructureHelper.GetSelectedPowerSupply(_core.Model);
            var consumers = GetNotSelectivelyHedgedConsumers();
            var selectivityModules = _selectivityModuleManager.GetNecessarySelectivityModules(selectedPsu,
                consumers.Select(consumer => consumer.CurrentConsumption)).ToList();

            // When the count is sufficient, including when no module is needed, nothing is filled
            // and every empty unit is removed.
            if (SufficientUnitsWithSelectivityModulesExist(selectivityModules, moduleList) == false)
            {
                foreach(var emptySelectivityModule in emptyModules.Take(selectivityModules.Count))
                {
                    // Every filled unit gets the article number of the first needed module. First
                    // cannot fail here, because a shortfall means the list is not empty.
                    emptySelectivityModule.Value = selectivityModules.First().ArticleNumber;
                }
            }

            // Reads each unit's option again, so units filled above are kept.
            RemoveUnusedUnits(units);

            return moduleList.Where(module => module != null && module.HasValue);
        }

        private bool SufficientUnitsWithSelectivityModulesExist(IReadOnlyCollection<ISelectivityModule> necessarySelectivityModules, IEnumerable<UserSelectionConfiguratorOptionalString> existingModules)
        {
            // Compares counts only; article numbers are not matched.
            return necessarySelectivityModules.Count <= existingModules.Count(module => module.HasValue);
        }

        /// <summary>
        /// Removes each unit whose article number option is empty from its parent list. The caller
        /// passes a separate materialised list, so these removals do not disturb this loop.
        /// </summary>
        private void RemoveUnusedUnits(IEnumerable<UserSelectionConfiguratorListElement> units)
        {
            foreach(var unit in units)
            {
                var article = StructureHelper.GetArticleNumberOption(_core.Model, unit);
                if (article.HasValue == false)
                {
                    var parent = UserSelectionConfiguratorListHelper.GetParentList(_core.Model, unit);
                    UserSelectionConfiguratorListHelper.RemoveListElement(_core.Model, parent, unit);
                }
            }
        }
    }
}

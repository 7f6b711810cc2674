/*
 * Reads values out of the user selection graph for the power supply assistant. Each lookup names
 * either a page and an option, or a parent element and a child option, and hands those names to
 * UserSelectionStructureHelper. Most members are one-line lookups by fixed name. The consumer
 * methods walk the consumer list recursively and keep only leaf consumers that carry an
 * assign-to-PSU option; the later filters (assigned to PSU, usable, matching a selective hedging
 * id, unassigned) all start from that flattened set. The selective hedging unit lookups choose
 * between the CNX extension module page and the selectivity module page by checking which page is
 * visible. All state lives in the graph passed to every method; the class itself holds none.
 */
using Cyravex.Business;
using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Common;
using IGraph = Cyravex.Graph.IGraph;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    /// <summary>
    /// Class that provides helper functions to parse the user selection model.
    /// </summary>
    public static class StructureHelper
    {
        /// <summary>
        /// Returns the flattened leaf consumers whose assign-to-PSU flag is true. Without a parent
        /// the whole consumer tree is searched; with a parent, only the subtree below that element
        /// is searched.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAllAssignToPsuConsumers(IGraph model, UserSelectionConfiguratorListElement parent = null)
        {
            // GetAllConsumers keeps only consumers whose AssignToPsu option exists, so reading
            // Value here does not meet a null option. A consumer whose option is present but false
            // is dropped.
            return GetAllConsumers(model, parent)
                .Where(x => GetAssignToPsuOption(model, x).Value);
        }

        /// <summary>
        /// Filters the same flattened consumer set by the ConsumerUsable flag rather than by the
        /// assign-to-PSU flag, so a consumer can be returned here even when it is not assigned to a
        /// PSU.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAllConsumersWithoutSelectiveHedging(IGraph model,
                UserSelectionConfiguratorListElement parent = null)
        {
            return GetAllConsumers(model, parent)
                .Where(x =>
                {
                    // Unlike AssignToPsu, this option is not guaranteed by GetAllConsumers, so a
                    // consumer may lack it.
                    UserSelectionConfiguratorOptionalBool consumerUsable = GetConsumerUsableOption(model, x);

                    // A consumer without a ConsumerUsable option is excluded exactly like one
                    // whose flag is false.
                    return consumerUsable != null && consumerUsable.Value;
                });
        }

        /// <summary>
        /// Flattens the consumer tree depth-first into its leaves. For example, a list holding
        /// group A (with sub-consumers B and C) followed by D yields B, C, D, provided each of them
        /// has an AssignToPsu option. A itself never appears because it has sub-consumers.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAllConsumers(IGraph model, UserSelectionConfiguratorListElement parent = null)
        {
            // Results are collected eagerly, so the returned sequence reflects the graph at the
            // time of the call, unlike the lazy GetAssignToSelectiveHedgingConsumers.
            List<UserSelectionConfiguratorListElement> result = [];

            // With no parent the walk starts at the top-level ConsumerList on the Consumers page;
            // otherwise it starts at the parent's Consumer.SubConsumers child list.
            UserSelectionConfiguratorList consumerList = parent == null ? GetConsumerList(model) : GetConsumerList(model, parent);

            // GetOrderedChildren fixes the order of the walk, and the result keeps that order,
            // with each group's leaves placed where the group stood.
            foreach (UserSelectionConfiguratorListElement consumer in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, consumerList))
            {
                //sub list available
                if (GetConsumerList(model, consumer).Count > 0)
                {
                    // A consumer with sub-consumers is treated as a group: only its descendants
                    // are added, never the group element itself, and the recursion goes as deep as
                    // the nesting does.
                    result.AddRange(GetAllConsumers(model, consumer));
                }
                else
                {
                    // A leaf without an AssignToPsu option is skipped entirely. This is the
                    // guarantee GetAllAssignToPsuConsumers relies on when it reads the flag
                    // without a null check.
                    UserSelectionConfiguratorOptionalBool consumeAssignToPsuAvailable = GetAssignToPsuOption(model, consumer);

                    if (consumeAssignToPsuAvailable != null)
                    {
                        result.Add(consumer);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up any page by name; the page getters further down are fixed-name forms of the
        /// same call.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetComposition(IGraph model, string name)
        {
            return UserSelectionStructureHelper.GetPage(model, name);
        }

        public static IEnumerable<UserSelectionConfiguratorList> GetAllListOptions(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOptions(model);
        }

        public static IEnumerable<UserSelectionConfiguratorOptionalValueBase> GetAllOptions(IGraph model)
        {
            return UserSelectionStructureHelper.GetOptions(model);
        }

        public static IEnumerable<UserSelectionConfiguratorComposition> GetAllPages(IGraph model)
        {
            return UserSelectionStructureHelper.GetPages(model);
        }

        /// <summary>
        /// Page-level bool on the PowerSupplies page, read by name like the other page options.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetAnyChangedThatTriggersWarningWhenChangingPowerSupplyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PowerSupplies",
                    "AnyChangedThatTriggersWarningWhenChangingPowerSupply");
        }

        /// <summary>
        /// Reads the same child option name, ModuleConsumersUnit.ArticleNumber, as
        /// GetSelectiveHedgingModuleOption, so both return the same option for the same element.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetArticleNumberOption(IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "ModuleConsumersUnit.ArticleNumber");
        }

        public static UserSelectionConfiguratorOptionalBool GetAssignToPsuOption(IGraph model,
                UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildBool(model, consumer, "Consumer.AssignToPsu");
        }

        /// <summary>
        /// Lazy iterator: nothing is read from the graph until the caller enumerates, and each
        /// enumeration repeats the whole walk.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAssignToSelectiveHedgingConsumers(IGraph model,
            string idToMatch)
        {
            // Called without a parent, so the search covers every assigned-to-PSU consumer in the
            // tree.
            IEnumerable<UserSelectionConfiguratorListElement> consumers =
                GetAllAssignToPsuConsumers(model);

            foreach (UserSelectionConfiguratorListElement consumer in consumers)
            {
                UserSelectionConfiguratorOptionalString selectionOption =
                    GetSelectiveHedgingAssignmentOption(model, consumer);

                // Consumers without an assignment option never match. Equality is decided by
                // ValueIsEqualTo against the given id.
                if (selectionOption != null && selectionOption.ValueIsEqualTo(idToMatch))
                {
                    yield return consumer;
                }
            }
        }

        public static UserSelectionConfiguratorOptionalString GetAvailablePowerSupplyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupplies", "AvailablePowerSupplies");
        }

        public static UserSelectionConfiguratorOptionalString GetBusinessObjectOption(IGraph model,
            UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildString(model, consumer, "Consumer.BusinessObject");
        }

        public static UserSelectionConfiguratorOptionalBool GetCanAssignToPsuOption(IGraph model,
                UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildBool(model, consumer, "Consumer.CanAssignToPsu");
        }

        public static UserSelectionConfiguratorComposition GetCnxExtensionModulesPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "CnxExtensionModules");
        }

        /// <summary>
        /// Uses the same option name, SelectivityError, as GetSelectiveHedgingErrorOption; only the
        /// page differs, so the page decides which error text is read.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetCnxErrorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CnxExtensionModules", "SelectivityError");
        }

        public static UserSelectionConfiguratorOptionalString GetSelectiveHedgingErrorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SelectivityModules", "SelectivityError");
        }

        public static UserSelectionConfiguratorOptionalString GetDcUsvErrorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerFailureBridging", "DcUsvError");
        }

        /// <summary>
        /// Goes through the private page-and-option overload of GetSelectiveHedgingUnits with fixed
        /// names.
        /// </summary>
        public static UserSelectionConfiguratorList GetCnxExtensionModulesUnits(IGraph model)
        {
            return GetSelectiveHedgingUnits(model, "CnxExtensionModules", "CnxExtensionModules.Units");
        }

        public static UserSelectionConfiguratorOptionalString GetConcurrencyFactorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "Dc24VoltConcurrencyFactor");
        }

        public static UserSelectionConfiguratorOptionalString GetConcurrencyFactorTextOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "ConcurrencyFactorText");
        }

        /// <summary>
        /// Wraps the consumption as an ampere value. A missing option yields an ampere null value
        /// rather than a null reference, so callers always receive a ValueWithUnit.
        /// </summary>
        public static ValueWithUnit GetConsumerCurrentConsumption(IGraph model,
                UserSelectionConfiguratorListElement consumer)
        {
            UserSelectionConfiguratorOptionalDouble optCurrentConsumption = GetCurrentConsumptionOption(model, consumer);

            if (optCurrentConsumption != null)
            {
                return ValueWithUnit.Create(optCurrentConsumption.Value, Unit.Ampere);
            }

            return ValueWithUnit.CreateNull(Unit.Ampere);
        }

        /// <summary>
        /// Internal overload that reads the Consumer.SubConsumers list under an element.
        /// GetAllConsumers uses it both to descend into a group and to test whether an element is a
        /// group.
        /// </summary>
        internal static UserSelectionConfiguratorList GetConsumerList(IGraph model,
                UserSelectionConfiguratorListElement parent)
        {
            return UserSelectionStructureHelper.GetChildList(model, parent, "Consumer.SubConsumers");
        }

        /// <summary>
        /// Public overload that reads the top-level consumer list on the Consumers page, which is
        /// where GetAllConsumers starts when it has no parent.
        /// </summary>
        public static UserSelectionConfiguratorList GetConsumerList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "Consumers", "ConsumerList");
        }

        public static UserSelectionConfiguratorComposition GetConsumerPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "Consumers");
        }

        public static UserSelectionConfiguratorOptionalBool GetConsumerUsableOption(IGraph model,
            UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildBool(model, consumer, "Consumer.ConsumerUsable");
        }

        public static UserSelectionConfiguratorOptionalString GetConsumptionErrorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "ConsumptionError");
        }

        public static UserSelectionConfiguratorOptionalDouble GetCurrentConsumptionMaxOption(IGraph model,
                UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildDouble(model, consumer, "Consumer.CurrentConsumptionMax");
        }

        public static UserSelectionConfiguratorOptionalDouble GetCurrentConsumptionMaxSum(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "Consumers", "CurrentConsumptionMaxSum");
        }

        public static UserSelectionConfiguratorOptionalDouble GetCurrentConsumptionOption(IGraph model,
            UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildDouble(model, consumer, "Consumer.CurrentConsumption");
        }

        public static UserSelectionConfiguratorOptionalDouble GetCurrentConsumptionSum(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "Consumers", "CurrentConsumptionSum");
        }

        public static UserSelectionConfiguratorOptionalDouble GetCurrentConsumptionWithConcurrencyFactorSum(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "Consumers",
                    "CurrentConsumptionWithConcurrencyFactorSum");
        }

        /// <summary>
        /// Maps the selected power supply article to a device type id via the product service,
        /// restricted to the current edition.
        /// </summary>
        public static string GetCurrentProductLine(IGraph model, IProductService productService)
        {
            // The null-conditional passes null to the service when the option itself is missing.
            var selectedPowerSupply = GetSelectedPowerSupplyOption(model)?.Value;

            // FirstOrDefault returns null when no returned device type id belongs to
            // PowerSupplies.All. When several belong to it, the first one in the order the service
            // returns wins.
            return productService
                .GetDeviceTypeIdsForArticle(selectedPowerSupply, EditionsFilterMode.CurrentEdition)
                .FirstOrDefault(d => PowerSupplies.All.Contains(d));
        }

        public static UserSelectionConfiguratorOptionalString GetMaxConsumptionReachedErrorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "MaxConsumptionReachedError");
        }

        public static UserSelectionConfiguratorOptionalString GetMaxExtensionModulesOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CnxExtensionModules",
                "CnxExtensionModules.MaxExtensionModules");
        }

        /// <summary>
        /// Collects assigned-to-PSU consumers that have an assignment option with no selective
        /// hedging id, have a current consumption option, and fail the
        /// HasMaxAllowedSelectivityCurrentConsumption check.
        /// </summary>
        public static IEnumerable<IConsumer> GetNotSelectivelyHedgedConsumers(IGraph model)
        {
            List<UserSelectionConfiguratorListElement> itemsWithoutSelectivityAssignment = [];

            foreach (UserSelectionConfiguratorListElement consumer in GetAllAssignToPsuConsumers(model))
            {
                UserSelectionConfiguratorOptionalString selectiveHedgingAssignment =
                    GetSelectiveHedgingAssignmentOption(model, consumer);

                // A consumer with no assignment option at all is not counted as unassigned; it is
                // skipped.
                if (selectiveHedgingAssignment == null)
                {
                    continue;
                }

                // An unset value and an empty string both count as having no selective hedging
                // assignment.
                if (!selectiveHedgingAssignment.HasValue ||
                    string.IsNullOrEmpty(selectiveHedgingAssignment.Value))
                {
                    UserSelectionConfiguratorOptionalDouble optCurrentConsumption =
                        GetCurrentConsumptionOption(model, consumer);

                    // A consumer without a current consumption option cannot be evaluated and is
                    // left out.
                    if (optCurrentConsumption == null)
                    {
                        continue;
                    }

                    // A consumer is included only when this extension check returns false; when it
                    // returns true, the consumer is left out.
                    if (!optCurrentConsumption.HasMaxAllowedSelectivityCurrentConsumption())
                    {
                        itemsWithoutSelectivityAssignment.Add(consumer);
                    }
                }
            }

            // The list is filled eagerly, but the projection is deferred. Each enumeration creates
            // new Consumer objects and reads the current consumption from the graph again.
            return itemsWithoutSelectivityAssignment
                .Select(item => new Consumer()
                {
                    Option = item,
                    CurrentConsumption = GetConsumerCurrentConsumption(model, item)
                });
        }

        public static UserSelectionConfiguratorOptionalString GetNoValidPowerSupplyWarning(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupplies", "NoValidPowerSupplyWarning");
        }

        // Power Failover
        public static UserSelectionConfiguratorList GetPowerFailureBridgingBufUnitsOption(IGraph model)
        {
            // Reads the Buf860 unit list from the PSU8600 variant page, which is a separate page
            // from PowerFailureBridging used by GetPowerFailureBridgingUnitsOption.
            return UserSelectionStructureHelper.GetListOnPage(model, "PowerFailureBridgingPsu8600",
                "PowerFailureBridging.Buf860Articles.Units");
        }

        /// <summary>
        /// The buffer settings (load, time, module items, disclaimers, sum text) are all read from
        /// the page named BufferModulesName.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetBufferLoadOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "BufferModulesName", "BufferLoad");
        }

        public static UserSelectionConfiguratorOptionalDouble GetBufferTimeInSecondsOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model,  "BufferModulesName", "BufferTimeInSeconds");
        }
        
        public static UserSelectionConfiguratorList GetBufferModulesListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model,  "BufferModulesName",  "BufferModuleItems");
        }

        /// <summary>
        /// Copies the ordered children into a list, so the caller can index and count them without
        /// querying the graph again.
        /// </summary>
        public static IList<UserSelectionConfiguratorListElement> GetBufferModuleListOptionChildren(IGraph model, UserSelectionConfiguratorList bufferConfigurationOption)
        {
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, bufferConfigurationOption).ToList();
        }

        public static UserSelectionConfiguratorList GetBufferModuleArticlesListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "PowerFailureBridging",  "BufferModulesUnits");
        }
        
        /// <summary>
        /// Reads the same option name, PowerFailureBridging.ArticleCount, as
        /// GetUpsArticleCountOption, but under a composition here and under a list element there.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetBufferModuleCountOption(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildInt(model, composition,  "PowerFailureBridging.ArticleCount");
        }
        
        /// <summary>
        /// Reads the same option name, PowerFailureBridging.ArticleNumber, as
        /// GetUpsArticleNumberOption, but with a composition as the parent.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetBufferModuleMlfbOption(IGraph model,  UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildString(model, composition,  "PowerFailureBridging.ArticleNumber");
        }

        public static UserSelectionConfiguratorComposition GetPowerFailureBridgingPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "PowerFailureBridging");
        }

        public static UserSelectionConfiguratorComposition GetPowerFailureBridgingPsu8600Page(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "PowerFailureBridgingPsu8600");
        }

        public static UserSelectionConfiguratorList GetPowerFailureBridgingUnitsOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "PowerFailureBridging", "PowerFailureBridging.UpsArticles.Units");
        }

        public static UserSelectionConfiguratorList GetPowerFailureBridgingUpsUnitsOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "PowerFailureBridgingPsu8600", "PowerFailureBridging.Ups8600Articles.Units");
        }

        public static UserSelectionConfiguratorComposition GetPowerSuppliesPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "PowerSupplies");
        }

        public static UserSelectionConfiguratorOptionalString GetProposedPsuUpgrade(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "ProposedPsuUpgrade");
        }

        /// <summary>
        /// The PSU consumers unit list sits on the CnxExtensionModules page next to the extension
        /// module units. IsSelectiveHedgingOnPsu tests whether it has children.
        /// </summary>
        public static UserSelectionConfiguratorList GetPsuConsumersUnitsOption(IGraph model)
        {
            return GetSelectiveHedgingUnits(model, "CnxExtensionModules", "CnxExtensionModules.PsuConsumersUnits");
        }

        /// <summary>
        /// Count, article number string and article option for the redundancy module are three
        /// separate options on the Redundancy page.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetRedundancyArticleMlfbCountOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "Redundancy", "RedundancyModuleCount");
        }

        public static UserSelectionConfiguratorOptionalString GetRedundancyArticleMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Redundancy", "RedundancyModuleMlfb");
        }

        public static UserSelectionConfiguratorOptionalArticle GetRedundancyArticleOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetArticleOnPage(model, "Redundancy", "Redundancy.RedundancyModuleList");
        }

        public static UserSelectionConfiguratorComposition GetRedundancyPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "Redundancy");
        }

        public static UserSelectionConfiguratorOptionalBool GetRedundancyRequestedOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Redundancy", "Redundancy.RedundancyRequested");
        }

        public static UserSelectionConfiguratorOptionalDouble GetReserveOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "Consumers", "Reserve");
        }

        public static UserSelectionConfiguratorComposition GetResultPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "Result");
        }

        /// <summary>
        /// Converts the option to a plain string, with null when it has no value. Unlike
        /// GetCurrentProductLine, no null-conditional is applied to the option itself.
        /// </summary>
        public static string GetSelectedPowerSupply(IGraph model)
        {
            UserSelectionConfiguratorOptionalString selectedPowerSupplyOption = GetSelectedPowerSupplyOption(model);

            if (!selectedPowerSupplyOption.HasValue)
            {
                return null;
            }

            return selectedPowerSupplyOption.Value;
        }

        public static UserSelectionConfiguratorOptionalString GetSelectedPowerSupplyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupplies", "SelectedPowerSupply");
        }

        public static UserSelectionConfiguratorOptionalString GetInformationDisclaimer48V(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupplies", "InformationDisclaimer48V");
        }

        /// <summary>
        /// The value read here is matched against an id in GetAssignToSelectiveHedgingConsumers and
        /// tested for unset or empty in GetNotSelectivelyHedgedConsumers.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetSelectiveHedgingAssignmentOption(IGraph model,
            UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildString(model, consumer, "Consumer.SelectiveHedgingAssignment");
        }

        public static UserSelectionConfiguratorOptionalString GetSelectiveHedgingModuleOption(IGraph model,
                UserSelectionConfiguratorListElement consumer)
        {
            return UserSelectionStructureHelper.GetChildString(model, consumer, "ModuleConsumersUnit.ArticleNumber");
        }

        /// <summary>
        /// Private overload that only reads a list on a page; the public unit getters pass fixed
        /// page and option names through it.
        /// </summary>
        private static UserSelectionConfiguratorList GetSelectiveHedgingUnits(IGraph model, string pageName,
            string optionName)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, pageName, optionName);
        }

        /// <summary>
        /// Picks the unit lists by page visibility. The CNX extension module page takes precedence,
        /// and the selectivity module page is used only when the CNX page is hidden.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorList> GetSelectiveHedgingUnits(IGraph model)
        {
            if (GetCnxExtensionModulesPage(model).Visible)
            {
                // Returns both the extension module units and the PSU consumers units. Union drops
                // a repeat, so a list returned by both lookups appears once.
                return GetCnxExtensionModulesUnits(model).Yield().Union(GetPsuConsumersUnitsOption(model).Yield());
            }

            UserSelectionConfiguratorComposition page = GetSelectivityModulesPage(model);

            if (page.Visible)
            {
                // Uses page.Name, the name the page was fetched by, to read the
                // SelectivityModules.Units list.
                return GetSelectiveHedgingUnits(model, page.Name, "SelectivityModules.Units").Yield();
            }

            // When neither page is visible an ArgumentException with an empty message is thrown,
            // so callers must only call this while one of the two pages is visible.
            throw new ArgumentException("");
        }

        /// <summary>
        /// Follows the same page precedence as the sequence overload but returns a single list,
        /// omitting the PSU consumers units.
        /// </summary>
        public static UserSelectionConfiguratorList GetSelectiveHedgingUnitsWithoutPsuUnit(IGraph model)
        {
            if (GetCnxExtensionModulesPage(model).Visible)
            {
                return GetCnxExtensionModulesUnits(model);
            }

            UserSelectionConfiguratorComposition page = GetSelectivityModulesPage(model);

            if (page.Visible)
            {
                return GetSelectiveHedgingUnits(model, page.Name, "SelectivityModules.Units");
            }

            // Same exception as the sequence overload when neither page is visible.
            throw new ArgumentException("");
        }

        public static UserSelectionConfiguratorOptionalString GetSelectiviesFilterOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SelectivityModules",
                "SelectivityModules.SelectivityModulesFilter");
        }

        public static UserSelectionConfiguratorComposition GetSelectivityModulesPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "SelectivityModules");
        }

        public static UserSelectionConfiguratorComposition GetSelectivityModules48VPage(IGraph model)
        {
            return UserSelectionStructureHelper.GetPage(model, "SelectivityModules48V");
        }

        /// <summary>
        /// Reads any string option on the SelectivityModules page by a caller-supplied name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetSelectivityModulesStateOption(IGraph model, string stateName)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "SelectivityModules", stateName);
        }

        public static UserSelectionConfiguratorList GetSelectivityModulesUnits(IGraph model)
        {
            return GetSelectiveHedgingUnits(model, "SelectivityModules", "SelectivityModules.Units");
        }

        public static UserSelectionConfiguratorList GetSelectivityModules48VUnits(IGraph model)
        {
            return GetSelectiveHedgingUnits(model, "SelectivityModules48V", "SelectivityModules48V.Units");
        }

        public static UserSelectionConfiguratorOptionalBool GetDcUsvRequestedOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PowerFailureBridging", "DcUsvRequested");
        }

        public static UserSelectionConfiguratorOptionalBool GetShowPsuUpgradeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Consumers", "ShowPsuUpgrade");
        }

        public static UserSelectionConfiguratorOptionalDouble GetTotalConsumptionPlusReserveOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, "Consumers", "TotalConsumptionPlusReserve");
        }

        /// <summary>
        /// The caller supplies the page, so the same option name can be read from whichever page
        /// holds it.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetTotalConsumptionPlusReserveStringOption(IGraph model,
                string pageName)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, pageName, "TotalConsumptionPlusReserveString");
        }

        /// <summary>
        /// Reads the accessories list under a given power failure bridging element rather than from
        /// a page.
        /// </summary>
        public static UserSelectionConfiguratorList GetUpsAccessoriesOption(IGraph model, UserSelectionConfiguratorListElement powerFailureBridging)
        {
            return UserSelectionStructureHelper.GetChildList(model, powerFailureBridging, "PowerFailureBridging.Accessories");
        }

        public static UserSelectionConfiguratorOptionalInt GetUpsArticleCountOption(IGraph model,
            UserSelectionConfiguratorListElement powerFailureBridging)
        {
            return UserSelectionStructureHelper.GetChildInt(model, powerFailureBridging,
                "PowerFailureBridging.ArticleCount");
        }

        /// <summary>
        /// The child option name IsEditable has no PowerFailureBridging prefix, unlike its sibling
        /// lookups.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetUpsArticleIsEditableOption(IGraph model,
            UserSelectionConfiguratorListElement powerFailureBridging)
        {
            return UserSelectionStructureHelper.GetChildBool(model, powerFailureBridging, "IsEditable");
        }

        public static UserSelectionConfiguratorOptionalString GetUpsArticleNumberOption(IGraph model,
            UserSelectionConfiguratorListElement powerFailureBridging)
        {
            return UserSelectionStructureHelper.GetChildString(model, powerFailureBridging, "PowerFailureBridging.ArticleNumber");
        }

        public static UserSelectionConfiguratorOptionalString GetUpsSubUserSelectionOption(IGraph model,
            UserSelectionConfiguratorListElement powerFailureBridging)
        {
            return UserSelectionStructureHelper.GetChildString(model, powerFailureBridging,
                "PowerFailureBridging.SubUserSelection");
        }

        /// <summary>
        /// Returns true only when the PSU consumers unit list exists and has at least one child. A
        /// missing list yields false rather than an exception.
        /// </summary>
        public static bool IsSelectiveHedgingOnPsu(IGraph model)
        {
            UserSelectionConfiguratorList list = GetPsuConsumersUnitsOption(model);

            if (list == null)
            {
                return false;
            }

            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list).Any();
        }

        public static bool IsUnspecifiedPowerSupplySelected(IGraph model)
        {
            // Compares the selected power supply value with a fixed id string. A missing option or
            // value gives null, which never equals that string, so the result is false.
            return GetSelectedPowerSupplyOption(model)?.Value == "TST_0000012";
        }

        /// <summary>
        /// Reads any string option on the PowerFailureBridging page by a caller-supplied property
        /// name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetDcUpsDeviceProperty(IGraph model, string propertyName)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerFailureBridging", propertyName);
        }

        public static UserSelectionConfiguratorOptionalString GetInformationDisclaimerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Consumers", "InformationDisclaimer");
        }

        public static UserSelectionConfiguratorOptionalString GetHighCostDisclaimerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "BufferModulesName", "HighCostDisclaimer");
        }

        /// <summary>
        /// Reads BufferTimeSumText as a string option, separate from the numeric
        /// BufferTimeInSeconds option on the same page.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetBufferSumOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "BufferModulesName", "BufferTimeSumText");
        }
    }
}

/*
 * Stateless helpers for the accessory creator: one reads a device's ordered modules and narrows
 * them with a caller-supplied filter, one collects the graph's devices whose device type id equals
 * an option key, one decides whether an option carries a fixed accessory order number, and one
 * maps option values ending in known plug or terminal suffixes to group names.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public static class AccessoryCreationHelper
    {
        #region Methods

        /// <summary>
        /// The modules come from GetArticlesAllWithOrderOnly and the result is whatever action
        /// returns, so the caller alone decides the filtering; AccessoryCreator passes CPU or IM
        /// filters for memory cards and bus adapters and the unchanged list otherwise.
        /// </summary>
        public static IEnumerable<Article> GetCorrectModules(string type, Device device, ISolutionGraph solutionGraph, Func<IEnumerable<Business.SelectionTool.Model.Module>, IEnumerable<Article>> action)
        {
            var modules = device.GetArticlesAllWithOrderOnly<Business.SelectionTool.Model.Module>(solutionGraph);
            
            return action(modules);
        }

        public static List<Device> GetLocalDevices(KeyValuePair<string, Dictionary<Key, string>> deviceOption, ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetIdentifiables<Device>().Where(p => p.DeviceTypeId == deviceOption.Key).ToList();
        }

        public static string GetMlfb(string accessoryPairValue, string type, ISolutionGraph solutionGraph)
        {
            // An empty result makes AccessoryCreator.GetAccessory choose the first accessory in
            // the option's article group instead of matching an order number.
            if (type == "FrontConnector" || type == "Terminalmodule")
            {
                return string.Empty;
            }

            return accessoryPairValue;
        }

        public static string GetRealValue(UserSelectionConfiguratorOptionalString option, ISolutionGraph graph)
        {
            // Suffixes are tested in order and the first match wins, e.g. a value ending in
            // "TerminalModuleOption.FastConnect" becomes "TerminalModuleFastConnect"; any other
            // value is returned unchanged.
            if (option.Value.EndsWith("FrontPlugOption.ScrewContact"))
            {
                return "FrontConnectorScrewContacts";
            }

            if (option.Value.EndsWith("FrontPlugOption.SpringContact"))
            {
                return "FrontConnectorSpringContacts";
            }

            if (option.Value.EndsWith("FrontPlugOption.PushIn"))
            {
                return "FrontConnectorPushIn";
            }

            if (option.Value.EndsWith("TerminalModuleOption.ScrewContact"))
            {
                return "TerminalModuleScrewContacts";
            }

            if (option.Value.EndsWith("TerminalModuleOption.SpringContact"))
            {
                return "TerminalModuleSpringContacts";
            }

            if (option.Value.EndsWith("TerminalModuleOption.FastConnect"))
            {
                return "TerminalModuleFastConnect";
            }

            return option.Value;
        }

        #endregion
    }
}

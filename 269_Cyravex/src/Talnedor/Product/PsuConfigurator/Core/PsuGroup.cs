/*
 * Wraps a set of configuration items in a GroupItem whose text id is chosen from the PSU module
 * type, so each module category appears under its own group heading.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core
{
    class PsuGroup : GroupItem
    {
        public PsuGroup(PsuModuleType moduleType, IEnumerable<IConfigurationItem> subItems) 
            : base(ToTextId(moduleType), subItems)
        {
        }

        /// <summary>
        /// Maps each known module type to its group text id; any enum value without a case falls
        /// back to the power supply heading instead of throwing.
        /// </summary>
        private static string ToTextId(PsuModuleType moduleType)
        {
            switch (moduleType)
            {
                case PsuModuleType.PowerSupply:
                    return Constants.PsuItem.Group.PowerSupplies;
                case PsuModuleType.Redundancy:
                    return Constants.PsuItem.Group.RedundancyModules;
                case PsuModuleType.SelectiveHedging:
                    return Constants.PsuItem.Group.SelectiveHedgingModules;
                case PsuModuleType.MainsBuffering:
                    return Constants.PsuItem.Group.MainsBufferingModules;
                case PsuModuleType.Misc:
                    return Constants.PsuItem.Group.MiscellaneousArticles;
                default:
                    return Constants.PsuItem.Group.PowerSupplies;
            }
        }
    }
}

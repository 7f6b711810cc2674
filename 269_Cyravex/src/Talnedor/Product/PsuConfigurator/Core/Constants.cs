/*
 * Holds the text ids that PsuGroup hands to its GroupItem base as group headings, one for each
 * PsuModuleType case it maps.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.Core
{
    internal class Constants
    {
        public struct PsuItem
        {
            public struct Group
            {
                /// <summary>
                /// Also the fallback text id that PsuGroup uses for any module type outside its
                /// switch cases.
                /// </summary>
                public const string PowerSupplies = "PsuConfigurator.Group.PowerSupplies";
                public const string RedundancyModules = "PsuConfigurator.Group.RedundancyModules";
                public const string SelectiveHedgingModules = "PsuConfigurator.Group.SelectiveHedgingModules";
                public const string MainsBufferingModules = "PsuConfigurator.Group.MainsBufferingModules";
                public const string MiscellaneousArticles = "PsuConfigurator.Group.MiscellaneousArticles";
            }
        }
    }
}

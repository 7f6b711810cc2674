/*
 * Structure names for an accessory configurator, grouped by page. Nested values are plain names
 * without a dot-joined parent prefix, so Selectivity.Monitoring is just Monitoring.
 */
namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core
{
    internal struct StructureNames
    {
        /// <summary>
        /// Root name; its value equals the identifier it is declared under.
        /// </summary>
        public const string SitopAccessoryConfigurator = "SitopAccessoryConfigurator";

        public struct Overview
        {
            public const string Name = "Overview";
        }

        public struct Redundancy
        {
            public const string Name = "Redundancy";
        }

        /// <summary>
        /// Seven constants; the six besides Name stand beside it rather than being built from it.
        /// </summary>
        public struct Selectivity
        {
            public const string Name = "Selectivity";
            public const string CurrentDistribution = "CurrentDistribution";
            public const string CurrentDistributionCount = "CurrentDistributionCount";
            public const string Monitoring = "Monitoring";
            public const string SelectivityModules = "SelectivityModules";
            public const string Advice = "Advice";
            public const string SelectivityModulesDisable = "SelectivityModulesDisable";
        }

        public struct ModuleUnit
        {
            public const string Name = "ModuleUnit";
            public const string ModuleCount = "ModuleCount";
            public const string ModuleMlfb = "ModuleMlfb";
        }
    }
}

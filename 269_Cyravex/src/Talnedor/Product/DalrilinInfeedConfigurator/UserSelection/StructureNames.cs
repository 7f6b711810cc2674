/*
 * Key names for the infeed configurator's user selection tree. Nested values are built as Name, a
 * dot and the item, giving paths such as InfeedSystem.Reserve.
 */
namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection;

internal struct StructureNames
{
    /// <summary>
    /// Root key; unlike the nested keys, it has no dot-joined prefix.
    /// </summary>
    public const string DalrilinInfeedConfigurator = "DalrilinInfeedConfigurator";

    public struct Accessories
    {
        public const string Name = "Accessories";

        /// <summary>
        /// Concatenation at compile time turns this into Accessories.SeparateConsumersSelected, so
        /// changing Name changes all three derived keys in this struct.
        /// </summary>
        public const string SeparateConsumersSelected = Name + ".SeparateConsumersSelected";

        public const string ExtensionModuleCount = Name + ".ExtensionModuleCount";

        public const string ExtensionConnectorBroadCount = Name + ".ExtensionConnectorBroadCount";
    }

    public struct InfeedSystem
    {
        /// <summary>
        /// The five keys below are all built from this value, so changing it changes each of them.
        /// </summary>
        public const string Name = "InfeedSystem";

        public const string Reserve = Name + ".Reserve";

        public const string LoadFeeders = Name + ".LoadFeeders";

        public const string CanHaveContactorBases = Name + ".CanHaveContactorBases";

        public const string UseContactorBase = Name + ".UseContactorBase";

        public const string InfeedSide = Name + ".InfeedSide";
    }

    public struct LoadFeeder
    {
        /// <summary>
        /// All eleven keys below are derived from this value, for example LoadFeeder.SlotCount.
        /// </summary>
        public const string Name = "LoadFeeder";

        public const string BusinessObject = Name + ".BusinessObject";

        public const string DisplayName = Name + ".DisplayName";

        public const string HasLinkModule = Name + ".HasLinkModule";

        public const string IsSinglePole = Name + ".IsSinglePole";

        public const string IsAssignable = Name + ".IsAssignable";

        public const string IsAssigned = Name + ".IsAssigned";

        public const string SeparateLayout = Name + ".SeparateLayout";

        public const string Derating80Percent = Name + ".Derating80Percent";

        public const string HasIntegratedLinkModule = Name + ".HasIntegratedLinkModule";

        public const string SlotCount = Name + ".SlotCount";

        public const string UsableWithContactorBase = Name + ".UsableWithContactorBase";
    }

    public struct Result
    {
        /// <summary>
        /// Result has only a Name and no derived keys.
        /// </summary>
        public const string Name = "Result";
    }
}

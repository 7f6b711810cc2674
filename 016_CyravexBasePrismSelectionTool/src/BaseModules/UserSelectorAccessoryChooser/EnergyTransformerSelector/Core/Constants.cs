/*
 * Builds dotted option keys for the energy transformer selector by joining MainPrefix, the nested
 * struct name and the option name, all as compile-time constants.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core
{
    public struct Constants
    {
        public const string MainPrefix = "EnergyTransformerSelector";

        public struct EnergyTransformerEnable
        {
            /// <summary>
            /// Example: Yes becomes "EnergyTransformerSelector.EnergyTransformerEnable.Yes"; nameof
            /// supplies the struct and field parts, so renaming either one changes the key.
            /// </summary>
            public const string Yes = MainPrefix + "." + nameof(EnergyTransformerEnable) + "." + nameof(Yes);
            public const string No = MainPrefix + "." + nameof(EnergyTransformerEnable) + "." + nameof(No);
        }

        public struct ConnectionType
        {
            public const string OnePhase = MainPrefix + "." + nameof(ConnectionType) + "." + nameof(OnePhase);
            public const string ThreePhase = MainPrefix + "." + nameof(ConnectionType) + "." + nameof(ThreePhase);
            public const string ThreeInOne = MainPrefix + "." + nameof(ConnectionType) + "." + nameof(ThreeInOne);
        }

        public struct SecondaryCurrent
        {
            /// <summary>
            /// This ends in the literal "1", giving "EnergyTransformerSelector.SecondaryCurrent.1"
            /// rather than ".One", so here the field name and the key differ.
            /// </summary>
            public const string One = MainPrefix + "." + nameof(SecondaryCurrent) + "." + "1";
            public const string Five = MainPrefix + "." + nameof(SecondaryCurrent) + "." + "5";
            public const string NoMatter = MainPrefix + "." + nameof(SecondaryCurrent) + "." + nameof(NoMatter);
        }
    }
}

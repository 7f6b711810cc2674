/*
 * Element names that address the parts of the energy transformer selector structure.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core
{
    public struct StructureNames
    {
        public const string BaseUnit = "BaseUnit";
        /// <summary>
        /// FirstPage maps to "Page", not to its own name, unlike the nameof-based entries below.
        /// </summary>
        public const string FirstPage = "Page";
        public const string EnergyTransformerSelector = "EnergyTransformerSelector";
        /// <summary>
        /// From here on each value comes from nameof and equals its field name, so renaming a field
        /// also renames the stored key.
        /// </summary>
        public const string EnergyTransformerEnable = nameof(EnergyTransformerEnable);
        public const string PrimaryCurrent = nameof(PrimaryCurrent);
        public const string SecondaryCurrent = nameof(SecondaryCurrent);
        public const string ConnectionType = nameof(ConnectionType);
        public const string CableLength = nameof(CableLength);
        public const string MeasurementAccuracy = nameof(MeasurementAccuracy);
        public const string SecondaryCableDiameter = nameof(SecondaryCableDiameter);
        public const string PrimaryCableDiameter = nameof(PrimaryCableDiameter);
        public const string EnergyTransformerMlfb = nameof(EnergyTransformerMlfb);
    }
}

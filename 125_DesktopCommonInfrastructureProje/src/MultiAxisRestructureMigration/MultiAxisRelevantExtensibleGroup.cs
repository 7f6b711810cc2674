/*
 * Reads a fixed set of drive, supply-network, technology and environment settings from a generic
 * extensible group into typed, nullable properties for the multi-axis restructure migration. The
 * constructor does all the work. Each property is filled by one SerializationHelperCommons restore
 * call, which looks up a stored key in the passed group and converts the value to the property's
 * type. After construction the properties are plain settable values with no link back to the
 * source group.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration
{
    /// <summary>
    /// As a record, two instances compare equal only when all eighteen properties match, so two
    /// extracted snapshots can be compared by value.
    /// </summary>
    internal sealed record MultiAxisRelevantExtensibleGroup
    {
        public PortfolioInstallation? Installation { get; set; }
        public PortfolioFcMounting? Mounting { get; set; }
        public AxisDriveType? AxisDriveType { get; set; }
        public LineModule? LineModule { get; set; }
        public AlmRegulationMode? AlmRegulationMode { get; set; }
        public SZDouble? StandardVoltageOfSupplySystem { get; set; }
        public SZDouble? PermanentlyDivergentSupplyVoltage { get; set; }
        public int? Phases { get; set; }
        public int? Frequency { get; set; }
        public string? CountryId { get; set; }
        public bool? ShortTermFluctoationEnabled { get; set; }
        public int? FluctoationPercent { get; set; }
        public TechnologyFieldbus? FieldBus { get; set; }
        public TechnologyRegenerativeBrake? RegenerativeBrake { get; set; }
        public TechnologyMotionControl? MotionControl { get; set; }
        public TechnologyNumericalControlType? NumericalControlType { get; set; }
        public int? Altitude4FrequencyConverter { get; set; }
        public int? Temperature4FrequencyConverter { get; set; }

        /// <summary>
        /// The assignments are independent of each other, so their order does not matter. The
        /// extensible group is only read here and is not stored.
        /// </summary>
        public MultiAxisRelevantExtensibleGroup(IExtensibleGroup extensibleGroup)
        {
            // Only the two voltage values use nameof to build their lookup key, so renaming either
            // property also changes the key read from stored data.
            StandardVoltageOfSupplySystem = SerializationHelperCommons.RestoreSZDouble(extensibleGroup, nameof(StandardVoltageOfSupplySystem));
            PermanentlyDivergentSupplyVoltage = SerializationHelperCommons.RestoreSZDouble(extensibleGroup, nameof(PermanentlyDivergentSupplyVoltage));
            // From here on the keys are literal strings that differ from the property names, e.g.
            // Frequency reads "MainsFrequency". These strings must match the stored keys exactly.
            Frequency = SerializationHelperCommons.RestoreInt(extensibleGroup, "MainsFrequency");
            Phases = SerializationHelperCommons.RestoreInt(extensibleGroup, "MainsPhases");
            ShortTermFluctoationEnabled = SerializationHelperCommons.RestoreBool(extensibleGroup, "Fluctoations");
            FluctoationPercent = SerializationHelperCommons.RestoreInt(extensibleGroup, "FluctionsPercent");
            CountryId = SerializationHelperCommons.RestoreString(extensibleGroup, "CountryPreselectionId");
            Temperature4FrequencyConverter = SerializationHelperCommons.RestoreInt(extensibleGroup, "FreqConvAmbTemp");
            Altitude4FrequencyConverter = SerializationHelperCommons.RestoreInt(extensibleGroup, "FreqConvInstAlt");
            // Enum-typed values go through the generic RestoreEnum, which takes the target enum
            // type as its type argument.
            FieldBus = SerializationHelperCommons.RestoreEnum<TechnologyFieldbus>(extensibleGroup, "TechFieldbus");
            MotionControl = SerializationHelperCommons.RestoreEnum<TechnologyMotionControl>(extensibleGroup, "TechMotionControl");
            NumericalControlType = SerializationHelperCommons.RestoreEnum<TechnologyNumericalControlType>(extensibleGroup, "TechnologyNumericalControl");
            AxisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(extensibleGroup, "AxisDriveType");
            Installation = SerializationHelperCommons.RestoreEnum<PortfolioInstallation>(extensibleGroup, "Installation");
            Mounting = SerializationHelperCommons.RestoreEnum<PortfolioFcMounting>(extensibleGroup, "FcMounting");
            LineModule = SerializationHelperCommons.RestoreEnum<LineModule>(extensibleGroup, "PortfolioLineModule");
            AlmRegulationMode = SerializationHelperCommons.RestoreEnum<AlmRegulationMode>(extensibleGroup, "AlmRegulationMode");
            RegenerativeBrake = SerializationHelperCommons.RestoreEnum<TechnologyRegenerativeBrake>(extensibleGroup, "TechRegenerativeBrake");
        }
    }
}

namespace Cyravex.Talnedor.Product.UserSelection;

public readonly partial struct TextIds
{
    /// <summary>
    /// Gets the text ids for gloabl settings.
    /// </summary>
    public readonly partial struct GlobalSettings
    {
        /// <summary>
        /// Gets the text id of the category itself.
        /// </summary>
        public const string Self = nameof(GlobalSettings);

        /// <summary>
        /// Gets the text ids for connection types IEC.
        /// </summary>
        public readonly struct ConnectionType
        {
            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(ConnectionType)}";

            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(ConnectionType);

            /// <summary>
            /// Gets the text id for screw terminal.
            /// </summary>
            public const string ScrewTerminal = $"{InnerPath}.{nameof(ScrewTerminal)}";

            /// <summary>
            /// Gets the text id for spring type terminal.
            /// </summary>
            public const string SpringTypeTerminal = $"{InnerPath}.{nameof(SpringTypeTerminal)}";
        }

        /// <summary>
        /// Gets the text ids for coordination types IEC.
        /// </summary>
        public readonly struct CoordinationType
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(CoordinationType);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(CoordinationType)}";

            /// <summary>
            /// Gets the text id for Type 1.
            /// </summary>
            public const string Type1 = $"{InnerPath}.{nameof(Type1)}";

            /// <summary>
            /// Gets the text id for Type 1 and 2.
            /// </summary>
            public const string Type1And2 = $"{InnerPath}.{nameof(Type1And2)}";

            /// <summary>
            /// Gets the text id for Type 2.
            /// </summary>
            public const string Type2 = $"{InnerPath}.{nameof(Type2)}";
        }

        /// <summary>
        /// Gets the text ids for electrical standards.
        /// </summary>
        public readonly struct ElectricalStandard
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(ElectricalStandard);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(ElectricalStandard)}";

            /// <summary>
            /// Gets the text id for IEC.
            /// </summary>
            public const string Iec = $"{InnerPath}.{nameof(Iec)}";
        }

        /// <summary>
        /// Gets the text ids for fused protections.
        /// </summary>
        public readonly struct FusedProtection
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(FusedProtection);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(FusedProtection)}";

            /// <summary>
            /// Gets the text id for fused.
            /// </summary>
            public const string Fused = $"{InnerPath}.{nameof(Fused)}";

            /// <summary>
            /// Gets the text id for fuseless.
            /// </summary>
            public const string Fuseless = $"{InnerPath}.{nameof(Fuseless)}";
        }

        /// <summary>
        /// Gets the text ids for IEC installation methods.
        /// </summary>
        public readonly struct IecInstallationMethod
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(IecInstallationMethod);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(IecInstallationMethod)}";

            /// <summary>
            /// Gets the text id for installation method B1.
            /// </summary>
            public const string B1 = $"{InnerPath}.{nameof(B1)}";

            /// <summary>
            /// Gets the text id for installation method B2.
            /// </summary>
            public const string B2 = $"{InnerPath}.{nameof(B2)}";

            /// <summary>
            /// Gets the text id for installation method C.
            /// </summary>
            public const string C = $"{InnerPath}.{nameof(C)}";

            /// <summary>
            /// Gets the text id for installation method E.
            /// </summary>
            public const string E = $"{InnerPath}.{nameof(E)}";
        }

        /// <summary>
        /// Gets the text ids for IEC utilization category.
        /// </summary>
        public readonly struct IecUtilizationCategory
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(IecUtilizationCategory);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(IecUtilizationCategory)}";

            /// <summary>
            /// Gets the text id for AC2.
            /// </summary>
            public const string AC2 = $"{InnerPath}.{nameof(AC2)}";
        }

        /// <summary>
        /// Gets the text ids for installation altitudes.
        /// </summary>
        public readonly struct InstallationAltitude
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(InstallationAltitude);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(InstallationAltitude)}";

            /// <summary>
            /// Gets the text id for less than 2000.
            /// </summary>
            public const string LessThan2000 = $"{InnerPath}.{nameof(LessThan2000)}";
        }

        /// <summary>
        /// Gets the text ids for overload protections.
        /// </summary>
        public readonly struct OverloadProtection
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(OverloadProtection);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(OverloadProtection)}";

            /// <summary>
            /// Gets the text id for electronical overload relay.
            /// </summary>
            public const string ElectronicalOverloadRelay = $"{InnerPath}.{nameof(ElectronicalOverloadRelay)}";

            /// <summary>
            /// Gets the text id for InMCB.
            /// </summary>
            public const string InMcb = $"{InnerPath}.{nameof(InMcb)}";

            /// <summary>
            /// Gets the text id simocode.
            /// </summary>
            public const string Simocode = $"{InnerPath}.{nameof(Simocode)}";

            /// <summary>
            /// Gets the text id for thermal overload relay.
            /// </summary>
            public const string ThermalOverloadRelay = $"{InnerPath}.{nameof(ThermalOverloadRelay)}";
        }

        /// <summary>
        /// Gets the text ids for start types.
        /// </summary>
        public readonly struct StartType
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(StartType);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(StartType)}";

            /// <summary>
            /// Gets the text id for direct.
            /// </summary>
            public const string Direct = $"{InnerPath}.{nameof(Direct)}";

            /// <summary>
            /// Gets the text id for direct with semiconductor.
            /// </summary>
            public const string DirectWithSemiconductor = $"{InnerPath}.{nameof(DirectWithSemiconductor)}";

            /// <summary>
            /// Gets the text id for reversing.
            /// </summary>
            public const string Reversing = $"{InnerPath}.{nameof(Reversing)}";

            /// <summary>
            /// Gets the text id for reversing with semiconductor.
            /// </summary>
            public const string ReversingWithSemiconductor = $"{InnerPath}.{nameof(ReversingWithSemiconductor)}";

            /// <summary>
            /// Gets the text id for star-delta.
            /// </summary>
            public const string StarDelta = $"{InnerPath}.{nameof(StarDelta)}";
        }

        /// <summary>
        /// Gets the text ids for system configurations.
        /// </summary>
        public readonly struct SystemConfiguration
        {
            /// <summary>
            /// Gets the string id of the category itself.
            /// </summary>
            public const string Self = nameof(SystemConfiguration);

            /// <summary>
            /// Gets the inner path.
            /// </summary>
            public const string InnerPath = $"{GlobalSettings.Self}.{nameof(SystemConfiguration)}";

            /// <summary>
            /// Gets the text id for TNC-S.
            /// </summary>
            public const string Tnc = $"{InnerPath}.{nameof(Tnc)}";

            /// <summary>
            /// Gets the text id for TN-S.
            /// </summary>
            public const string Tns = $"{InnerPath}.{nameof(Tns)}";
        }
    }
}

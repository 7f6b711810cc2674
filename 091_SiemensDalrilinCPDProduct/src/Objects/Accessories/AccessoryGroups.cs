namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Attribute name and values that mark accessory groups. The group strings must match the keys
    /// used by the selection filters exactly.
    /// </summary>
    public static class AccessoryGroups
    {
        /// <summary>
        /// Attribute name to identify an accessory group of any type.
        /// </summary>
        public static readonly string AccessoryGroup = "AccessoryGroup";

        /// <summary>
        /// Attribute value to identify a busbar adapter accessory group.
        /// </summary>
        public static readonly string BusBarAdapter = "ConfigurationWizard.IndustrialControls.MotorStarterProtector.AccessorySelection.AccessoryGroupFilter.BusbarAccessory";

        /// <summary>
        /// Attribute value to identify a terminal block accessory group.
        /// </summary>
        public static readonly string TerminalBlock = "ConfigurationWizard.IndustrialControls.MotorStarterProtector.AccessorySelection.AccessoryGroupFilter.MountingAccessory";

        /// <summary>
        /// Attribute value to identify a standalone support accessory group.
        /// </summary>
        public static readonly string StandaloneSupport = "ConfigurationWizard.IndustrialControls.ThermalOverloadRelay.AccessorySelection.AccessoryGroupFilter.StandAloneInstallation";
    }
}

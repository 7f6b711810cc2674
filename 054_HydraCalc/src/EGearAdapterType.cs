namespace HydraCalc
{
    /// <summary>
    /// Gearbox adapter codes (Hydra_GearboxDescriptor.GearboxAdapterType) whose oil flow needs a correction of
    /// the sump temperature. The tree names no numbers for them: they take the codes after K8 (5) of the
    /// sizer's list (255 GearboxDescriptorFactory.GetGearboxAdapterType).
    /// </summary>
    public enum EGearAdapterType
    {
        GAC = 6,
        VGA = 7,
        VLGA = 8
    }
}

namespace Desktop.DQ.UI.Frontend.CableConfigurationControls
{
    /// <summary>
    /// The two cable kinds: DriveCLiQ cables and power cables.
    /// </summary>
    public enum CableType
    {
        DriveCLiQCable,
        PowerCable
    }
}

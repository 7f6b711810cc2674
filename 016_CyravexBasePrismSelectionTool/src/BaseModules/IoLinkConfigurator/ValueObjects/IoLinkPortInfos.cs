/*
 * Identifies an IO-Link slot by three positions: the device's rack port, the port within the
 * IO-Link list, and the item within that list.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;

public class IoLinkPortInfos
{
    #region Constructors

    public IoLinkPortInfos(int deviceInRackPort, int ioLinkListPort, int ioLinkItemPort)
    {
        DeviceInRackPort = deviceInRackPort;
        IoLinkListPort = ioLinkListPort;
        IoLinkItemPort = ioLinkItemPort;
    }

    #endregion Constructors

    #region Properties

    public int DeviceInRackPort { get; }

    public int IoLinkItemPort { get; }

    public int IoLinkListPort { get; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// True for list port 0 or any negative value.
    /// </summary>
    public bool IsFirstInIoLinkList() => IoLinkListPort < 1;

    /// <summary>
    /// Formats the positions in rack, list, item order, e.g. 2.0.1.
    /// </summary>
    public override string ToString() => $"{DeviceInRackPort}.{IoLinkListPort}.{IoLinkItemPort}";

    #endregion Methods
}

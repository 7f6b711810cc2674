namespace Cyravex.Aml.Apc.Common.Interface;

/// <summary>
/// A folder of devices in the project tree.
/// </summary>
public interface IDeviceUserFolder : IModelBase
{
}

/*
 * A device item within a device: position, firmware, IEC plant and location designations, and type
 * data, plus methods that clear the type identifier and the type name.
 */
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V100.Interface;

public interface IDeviceItem : IModelBase
{
    bool BuiltIn { get; set; }
    string? FirmwareVersion { get; set; }
    string? Comment { get; set; }
    string? DeviceItemType { get; set; }
    string? PlantDesignationIec { get; set; }
    string? LocationIdentifierIec { get; set; }
    int PositionNumber { get; set; }
    string? TypeIdentifier { get; set; }
    string? TypeName { get; set; }
    void ClearTypeIdentifier();
    void ClearTypeName();
}

// Missing from the first commit: a device type as the product database reads it (DeviceTypes.xml, or only its id from a data source extension, which is published).
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;

public class DeviceTypeValueObject
{
    public DeviceTypeValueObject(string id)
    {
        Id = id;
        Published = true;
    }

    public DeviceTypeValueObject(DeviceTypesDeviceType deviceType)
    {
        Id = deviceType.DeviceType;
        Family = deviceType.DeviceFamily;
        Sort = deviceType.Sort;
        Published = deviceType.Published;
        Primary = deviceType.PrimaryDeviceFamily;
        Milestone = deviceType.Milestone;
    }

    public string Id { get; }

    public string Family { get; }

    public int Sort { get; }

    public bool Published { get; }

    /// <summary>Whether the family is the device type's primary family.</summary>
    public bool Primary { get; }

    public int Milestone { get; }
}

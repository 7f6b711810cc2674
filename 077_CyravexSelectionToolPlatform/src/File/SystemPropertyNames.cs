// Written for this build: the keys of the graph properties that the program itself keeps (PropertiesBlackList,
// ImportFileXmlDeserializer); each key is the property's name, as in 031's GraphProperties.
namespace Cyravex.SelectionTool.Platform.File
{
    /// <summary>
    /// Keys of system properties of graph elements.
    /// </summary>
    public static class SystemPropertyNames
    {
        public const string CreationTime = nameof(CreationTime);
        public const string DeviceTypeId = nameof(DeviceTypeId);
        public const string Id = nameof(Id);
        public const string IsOrder = nameof(IsOrder);
        public const string LastWriteTime = nameof(LastWriteTime);
        public const string Mlfb = nameof(Mlfb);
        public const string NetworkingPlacement = nameof(NetworkingPlacement);
        public const string NetworkingPositionX = nameof(NetworkingPositionX);
        public const string NetworkingPositionY = nameof(NetworkingPositionY);
        public const string NetworkingPositionZ = nameof(NetworkingPositionZ);
        public const string NetworkingVisibility = nameof(NetworkingVisibility);
    }
}

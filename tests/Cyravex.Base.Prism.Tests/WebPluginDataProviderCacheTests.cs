using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Plugin;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The web host's cache of the plug-ins' catalog entries and device types.</summary>
public class WebPluginDataProviderCacheTests
{
    /// <summary>A provider that lists a null among its device types still hands on the others.</summary>
    [Fact]
    public void DeviceTypesLoadWhenAProviderListsANull()
    {
        var drive = new Drive();
        var provider = Mock.Of<IPluginDeviceTypeProvider>(p => p.GetDeviceTypes() == new CloudPluginDeviceType[] { drive, null! });

        var cache = new WebPluginDataProviderCache([], [provider]);

        Assert.Equal([drive], cache.GetPluginDeviceTypes());
    }

    private sealed class Drive : CloudPluginDeviceType
    {
        protected override Guid PluginDeviceTypeId { get; } = Guid.NewGuid();
    }
}

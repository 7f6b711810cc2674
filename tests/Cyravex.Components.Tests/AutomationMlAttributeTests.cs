/*
 * Creates a V140 device item through ModelFactory and checks that the position number given at
 * creation and a TypeName set afterwards both read back unchanged.
 */
using Cyravex.Aml.Apc.V140.Implementation;
using Xunit;
using V140 = Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.Components.Tests;

public class AutomationMlAttributeTests
{
    [Fact]
    public void Attribute_values_are_read_back_as_written()
    {
        var item = (V140.IDeviceItem)new ModelFactory().CreateDeviceItem("Module_300", false, 300);
        item.TypeName = "300";

        Assert.Equal(300, item.PositionNumber);
        Assert.Equal("300", item.TypeName);
    }
}

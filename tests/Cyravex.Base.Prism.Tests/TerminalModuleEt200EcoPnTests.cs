/*
 * Builds an AccessoryTypeService with only its Factory argument set and the rest null. It then
 * maps two accessory order numbers for an ET 200eco PN terminal module on a bare device, slot and
 * graph, and expects the same numbers back.
 */
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>ET 200eco PN terminal modules: the accessory service keeps their accessory order numbers as given.</summary>
public class TerminalModuleEt200EcoPnTests
{
    [Fact]
    public void AccessoryOrderNumbersOfTheTerminalModulePassThroughUnchanged()
    {
        var service = new AccessoryTypeService(null, null, null, null, null, null, null, new Factory(), null, null, null, null, null);
        string[] accessories = ["6ES7194-6HB00-0AA0", "6ES7194-6KA00-0XA0"];

        var mapped = service.MapAccessoryMlfbs("ET200_ECOPN_Terminalmodule", "6ES7141-6BH00-0AB0", accessories,
            new Device("ET200eco PN", "ET200_ECO_PN"), new Slot(), new SolutionGraph());

        // Assert.Equal compares the sequences element by element, so the order must be kept as
        // well.
        Assert.Equal(accessories, mapped);
    }
}

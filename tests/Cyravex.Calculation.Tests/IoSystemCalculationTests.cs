using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>Load groups, load group limits and MultiField compatibility of IO systems.</summary>
public class IoSystemCalculationTests
{
    private readonly SolutionGraph _graph = new();
    private readonly (Business.SelectionTool.Services.IProductService Service, ProductData Data) _product = ProductData.Create();

    private (Device Device, Rack Rack) Station(string deviceType)
    {
        var device = _graph.CreateDevice(_graph.CreateProject(_graph.CreateSolution("S"), "P"), "Station", deviceType);
        return (device, _graph.CreateRack(device, "RAIL"));
    }

    private Module Plug(Rack rack, int position, string mlfb) => _graph.CreateModule(_graph.CreateSlot(rack, position.ToString(), position), mlfb);

    /// <summary>
    /// Infeed 500 V module, 500 V module, a non-500 V module, then a 500 V module without infeed:
    /// the one group keeps its real members; the module after the break joins no group.
    /// </summary>
    [Fact]
    public void A500VLoadGroupKeepsItsMembersAfterTheGroupHasEnded()
    {
        _product.Data.Article("IN", "Module500V").Article("M", "Module500V").Article("DI", "DigitalInput")
            .Article("BU", "BaseUnit,WithInfeed500V");
        var (device, rack) = Station("ET200_S");
        var infeed = Plug(rack, 1, "IN");
        _graph.CreateAccessory(infeed, "BU");
        var member = Plug(rack, 2, "M");
        Plug(rack, 3, "DI");
        var afterBreak = Plug(rack, 4, "M");

        var group = Assert.Single(CalculationHelper.GetLoadGroups500V(device, _graph, _product.Service));
        Assert.Equal(new[] { infeed, member }, group.Modules);
        Assert.False(CalculationHelper.IsMemberOf500VLoadGroup(afterBreak, device, _graph, _product.Service));
    }

    /// <summary>
    /// The 24 V load group check walks back over a module that takes two slots (it is met twice)
    /// to the interface module, instead of looping on that module forever; half of the next
    /// module's 2 A stays within the interface module's 4 A.
    /// </summary>
    [Fact]
    public void Et200ProLoadGroupCheckWalksPastAModuleTakingTwoSlots()
    {
        _product.Data.Article("IM", "Interfacemodule", ("MaxSumCurrent", 4d.As(Unit.Ampere)))
            .Article("DI", "DigitalInput")
            .Article("DQ", "DigitalOutput", ("MaxSumCurrent", 2d.As(Unit.Ampere)));
        var (device, rack) = Station("ET200_PRO");
        Plug(rack, 1, "IM");
        var wide = Plug(rack, 2, "DI");
        _graph.CreateSlot(rack, "3", 3).Target = wide;
        var next = _graph.CreateSlot(rack, "4", 4);

        var check = Task.Run(() => CalculationServiceEt200Pro.CalculateLoadGroupIsFull(device, _graph, next, "DQ", _product.Service));

        Assert.True(check.Wait(TimeSpan.FromSeconds(10)), "the walk back over the slots does not end");
        Assert.False(check.Result);
    }

    /// <summary>
    /// A MultiField interface module without a (known) protocol restricts nothing: no article is
    /// reported as not usable or as limited usable.
    /// </summary>
    [Fact]
    public void MultiFieldModuleWithoutProtocolRestrictsNoArticle()
    {
        _product.Data.Article("IM", "Interfacemodule,MultiField").Article("DI", "DigitalInput,MultiFieldProfinetNotUsable");
        var (_, rack) = Station("ET200_SP");
        var im = Plug(rack, 1, "IM");
        var articles = new IArticle[] { im, Plug(rack, 2, "DI") };
        var checker = new Et200SpMultiFieldCompatibilityChecker(_product.Service);

        Assert.Empty(checker.GetArticlesMultiFieldNotUsableWith(im, articles));
        Assert.Empty(checker.GetArticlesMultiFieldLimitedUsableWith(im, articles));
        im.SetProperty("MultiFieldProtocol", "PROFINET");
        Assert.Equal(new[] { articles[1] }, checker.GetArticlesMultiFieldNotUsableWith(im, articles));
    }
}

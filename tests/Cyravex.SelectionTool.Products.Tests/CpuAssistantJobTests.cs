using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The CPU assistant: the load calculator factory (which the bootstrapper registers as ICpuLoadCalculatorFactory) gives a
/// CPU's cycle times and loads from the device's settings and its motion-control credits from the CPU article.
/// </summary>
public class CpuAssistantJobTests
{
    private const string Cpu = "6ES7511-1TK01-0AB0";

    [Fact]
    public void TheCalculatorGivesCycleLoadAndCreditsOfOneCpu()
    {
        var productService = new Mock<IProductService>();
        productService.Setup(p => p.GetArticlePropertyValue(Cpu, It.IsAny<string>())).Returns(ValueWithUnit.Create(1, Unit.Number));
        productService.Setup(p => p.GetArticlePropertyValue(Cpu, "MotionControlMcRessourcesPosAxis")).Returns(ValueWithUnit.Create(3, Unit.Number));
        productService.Setup(p => p.GetArticlePropertyValue(Cpu, "MotionControlMcRessourcesSyncAxis")).Returns(ValueWithUnit.Create(5, Unit.Number));
        productService.Setup(p => p.GetArticlePropertyValue(Cpu, "MotionControlMcRessourcesMax")).Returns(ValueWithUnit.Create(40, Unit.Number));
        var device = new Device("PLC_1", "S7_1500");
        device.SetProperty("PositionAxisNumber", 2);
        device.SetProperty("SynchronizationAxisNumber", 1);
        device.SetProperty("MotionTakt", 4.0);
        device.SetProperty("CommunicationLoad", 20.0);

        var accessors = new Mock<IMotionControlAccessorProvider>();
        accessors.Setup(a => a.Providers).Returns(new List<IMotionControlAxisAccessor>());

        var factory = new CpuLoadCalculatorFactory(accessors.Object, productService.Object, null);
        var calculator = factory.CreateLoadCalculator(Cpu, device, new Mock<ISolutionGraph>().Object);

        // Two positioning axes at 3 credits and one synchronous axis at 5; every other standard technology is unused.
        Assert.Equal(11, calculator.MotionControlCreditsStandardUsed().AsDouble());
        Assert.Equal(40, calculator.MotionControlCreditsStandardMax().AsDouble());
        Assert.Equal(4, calculator.MotionControlCycleTime().AsUnit(Unit.MilliSecond).AsDouble());
        // Communication runs in a fixed 1 ms cycle: 20 % load is 0.2 ms.
        Assert.Equal(0.2, calculator.CommunicationRuntime().AsUnit(Unit.MilliSecond).AsDouble(), 6);
        Assert.Equal(20, calculator.LoadPercentages().CommunicationLoadPercentage.AsUnit(Unit.Percent).AsDouble(), 6);
        Assert.Same(calculator, factory.CreateLoadCalculator(Cpu, device, new Mock<ISolutionGraph>().Object));
    }
}

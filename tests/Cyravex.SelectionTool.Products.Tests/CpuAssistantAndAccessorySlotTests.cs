/*
 * Holds three unrelated checks. The CPU assistant's schedule computes a net run time between two
 * task types from load time slices. The configurator's HideBySlotRule hides an accessory whose
 * only slot is a composite slot taken by a chosen accessory. Four multi-carrier rules are run by a
 * RulesEngine over a graph whose first station has no module. Product data and the product service
 * are Moq mocks set up with the answers these rules are given.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Rules;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

public class CpuAssistantAndAccessorySlotTests
{
    /// <summary>
    /// The first end-type slice finishes an earlier run; the run time counts from the start-type slice to the next
    /// finishing slice after it.
    /// </summary>
    [Fact]
    public void ARunTimeBetweenTwoTaskTypesEndsAtAFinisherAfterTheStart()
    {
        // Servo at 0 ms and at 5 ms, both with the last argument true, and Ipo at 2 ms; each slice
        // lasts 1 ms.
        var slices = new[]
        {
            new LoadTimeSlice(0.As(Unit.MilliSecond), 1.As(Unit.MilliSecond), "Servo", true),
            new LoadTimeSlice(2.As(Unit.MilliSecond), 1.As(Unit.MilliSecond), "Ipo"),
            new LoadTimeSlice(5.As(Unit.MilliSecond), 1.As(Unit.MilliSecond), "Servo", true),
        };

        // Ipo is the start type and Servo the end type; only the first run time is checked.
        var runTime = new Schedule(slices, false).NettoRunTimes("Ipo", "Servo").First();

        // From the Ipo start at 2 ms to the end of the Servo slice at 5 ms, which lasts 1 ms,
        // gives 6 − 2 = 4 ms; the Servo slice at 0 ms lies before the start, so it does not end
        // this run.
        Assert.Equal(4, runTime.AsUnit(Unit.MilliSecond).AsDouble(), 6);
    }

    /// <summary>
    /// The first chosen accessory sits in A, which also blocks the composite slot X; the second fits B (sharing X) or
    /// D. Trying B and undoing it must leave X blocked, so an accessory that fits only X is hidden.
    /// </summary>
    [Fact]
    public void AnAccessoryNeedingACompositeSlotBlockedByAChosenOneIsHidden()
    {
        // ACC1 fits only A, ACC2 fits B or D, and NEW fits only X.
        var slots = new Dictionary<string, string[]> { ["ACC1"] = ["A"], ["ACC2"] = ["B", "D"], ["NEW"] = ["X"] };
        // A and B each share the composite slot X; D and X have no entry, so GetValueOrDefault
        // returns an empty array for them.
        var composites = new Dictionary<string, string[]> { ["A"] = ["X"], ["B"] = ["X"] };
        var data = new Mock<IProductData>();
        // The main module offers all four slots.
        data.Setup(d => d.GetMainModuleSlots("MAIN")).Returns(["A", "B", "D", "X"]);
        data.Setup(d => d.GetAccessorySlots(It.IsAny<string>())).Returns((string mlfb) => slots[mlfb]);
        data.Setup(d => d.GetCompositeSlots(It.IsAny<string>())).Returns((string slot) => composites.GetValueOrDefault(slot, []));
        var library = new Library();
        library.Add(new SelectedMainModuleFact { Mlfb = "MAIN" });
        library.Add(new SelectedAccessoryFact { Mlfb = "ACC1", Slot = "A" });
        // ACC2 is recorded in D, so X is taken only through ACC1 in A.
        library.Add(new SelectedAccessoryFact { Mlfb = "ACC2", Slot = "D" });
        library.Add(new AvailableArticleFact { Mlfb = "NEW" });

        // Runs the single HideBySlotRule through the processor with the mocked product data.
        new Processor<IProductData>(library, [new HideBySlotRule()], data.Object).ForwardChain();

        Assert.Contains(library.Facts<HideArticleFact>(), hide => hide.Mlfb == "NEW");
    }

    /// <summary>
    /// A motion-control station without a CPU comes first; the stations after it are still checked by all four
    /// multi-carrier rules.
    /// </summary>
    [Fact]
    public void TheMultiCarrierRulesCheckTheStationsAfterOneWithoutACpu()
    {
        var productService = new Mock<IProductService>();
        // Any part number counts as a Cpu; the Empty station has no module to ask about.
        productService.Setup(p => p.IsMemberOfArticleGroup(It.IsAny<string>(), "Cpu")).Returns(true);
        // Every other property query returns the number 1, and Moq's later, more specific setups
        // below override it for the multi-carrier flag.
        productService.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.Create(1, Unit.Number));
        // CPU-MC supports multi-carrier systems, and the next line says CPU does not.
        productService.Setup(p => p.GetArticlePropertyValue("CPU-MC", "MotionControlFcsMultiCarrierSystems")).Returns(ValueWithUnit.Create(true));
        productService.Setup(p => p.GetArticlePropertyValue("CPU", "MotionControlFcsMultiCarrierSystems")).Returns(ValueWithUnit.Create(false));
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("S"), "P");
        // Empty is created first and has neither rack nor module.
        graph.CreateDevice(project, "Empty", "S7_1500");
        var stations = new[] { "CPU", "CPU-MC" }.Select(cpu =>
        {
            var device = graph.CreateDevice(project, cpu, "S7_1500");
            graph.CreateModule(graph.CreateSlot(graph.CreateRack(device, "RAIL"), "1", 1), cpu);
            // Both stations ask for 2 segments and 2 carriers.
            device.SetProperty("MultiCarrierSystemSegmentsNumber", 2);
            device.SetProperty("MultiCarrierSystemCarriersNumber", 2);
            return device;
        }).ToList();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(productService.Object);
        engine.AddRule(new MultiCarrierSegmentsExceededRule());
        engine.AddRule(new MultiCarrierSegmentsNotAvailableRule());
        engine.AddRule(new MultiCarrierSystemsExceededRule());
        engine.AddRule(new MultiCarrierSystemsNotAvailableRule());

        // Fired without group lists, so all four rules run directly on the graph.
        engine.FireAllRules();

        // Sorted by name, CPU comes before CPU-MC; each station must break exactly two of the four
        // rules, and Empty none.
        Assert.Equal(new[] { stations[0], stations[0], stations[1], stations[1] },
            engine.ConstraintViolations.Select(violation => violation.Object).OrderBy(device => ((Device)device).Name));
    }
}

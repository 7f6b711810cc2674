/*
 * Tests the assistant's selective hedging on a page graph built by its factory. One part checks
 * the connector that spreads consumers over the selectivity module units on the page. The other
 * checks the rule that writes or clears the error text on the extension page. The constructor
 * mocks the product service and the selectivity module manager around one supply article, builds
 * the model and an engine core that holds it, and sets which pages are visible. AddModule and
 * AddConsumer then put list elements and their product data on the model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The power-supply assistant's selective hedging, on the page model its factory builds: the automatic connection of
/// consumers to selectivity modules, and the 8600 rule's error text on the CNX extension page.
/// </summary>
public class PsuAssistantSelectiveHedgingTests
{
    /// <summary>
    /// The one supply article every test selects; its output current is set to 20 A.
    /// </summary>
    private const string Psu = "PSU";

    private readonly Mock<IProductService> _products = new();
    private readonly Mock<ISelectivityModuleManager> _modules = new();
    private readonly PsuAssistantFactory _factory;
    private readonly IGraph _model;
    private readonly UserSelectionConfiguratorCore _core;

    public PsuAssistantSelectiveHedgingTests()
    {
        // Any article property that is not set up more specifically reads as a null value; Moq
        // uses the latest matching setup, so the setups made later take precedence.
        _products.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>())).Returns(ValueWithUnit.CreateNull(null));
        _products.Setup(p => p.GetArticlePropertyValue(Psu, "OutputCurrent")).Returns(ValueWithUnit.Create(20.0, Unit.Ampere));
        // For any currents on PSU, the manager reports a module named ANY as possible.
        _modules.Setup(m => m.GetPossibleSelectivityModules(Psu, It.IsAny<IEnumerable<ValueWithUnit>>())).Returns([new SelectivityModule("ANY")]);

        // The factory and the engine core are created without their constructors, which name services this host cannot
        // load (see PsuAssistantJobTests); the core gets the model, which is all its transactions need.
        _factory = (PsuAssistantFactory)RuntimeHelpers.GetUninitializedObject(typeof(PsuAssistantFactory));
        _model = _factory.CreateRootGraph();
        _core = (UserSelectionConfiguratorCore)RuntimeHelpers.GetUninitializedObject(typeof(UserSelectionConfiguratorCore));
        SetField(_core, "<Model>k__BackingField", _model);

        StructureHelper.GetSelectedPowerSupplyOption(_model).Value = Psu;
        // The extension modules page is hidden and the selectivity modules page is shown before
        // any test runs.
        StructureHelper.GetCnxExtensionModulesPage(_model).Visible = false;
        StructureHelper.GetSelectivityModulesPage(_model).Visible = true;
    }

    [Fact]
    public void AutoConnectGivesEachModuleNoMoreConsumersThanItHasChannels()
    {
        // "LOW" has 4 channels of 1 A, "HIGH" 2 channels of 10 A: consumers of 5 A fit only on "HIGH".
        AddModule("LOW", channels: 4, amperesPerChannel: 1);
        var high = AddModule("HIGH", channels: 2, amperesPerChannel: 10);
        // Three consumers of 5 A each, while HIGH has only two channels, so one consumer has to be
        // left unconnected.
        var consumers = Enumerable.Range(0, 3).Select(_ => AddConsumer(5.0)).ToList();
        // The manager reports no necessary modules for these currents.
        _modules.Setup(m => m.GetNecessarySelectivityModules(Psu, It.IsAny<IEnumerable<ValueWithUnit>>())).Returns([]);

        Assert.True(Connector().AutoConnect().IsSuccess);

        // HIGH receives exactly two consumers, one per channel, and the third consumer's
        // assignment stays empty.
        Assert.Equal(2, StructureHelper.GetAssignToSelectiveHedgingConsumers(_model, high.Id).Count());
        Assert.False(StructureHelper.GetSelectiveHedgingAssignmentOption(_model, consumers[2]).HasValue);
    }

    [Fact]
    public void AFailedAutoConnectDoesNotBlockTheNextOne()
    {
        AddConsumer(5.0);
        // The first call to the manager throws and the second returns an empty list.
        _modules.SetupSequence(m => m.GetNecessarySelectivityModules(Psu, It.IsAny<IEnumerable<ValueWithUnit>>()))
                .Throws(new InvalidOperationException("no module data"))
                .Returns([]);
        var connector = Connector();

        // The exception comes back as a failed result instead of escaping AutoConnect, and the
        // same connector then succeeds on its second call.
        Assert.False(connector.AutoConnect().IsSuccess);

        Assert.True(connector.AutoConnect().IsSuccess);
    }

    [Fact]
    public void The8600ErrorLeavesTheExtensionPageOnceEveryConsumerIsSelectivelyHedged()
    {
        // PSU is made a member of the device type the rule checks and is given four outputs, so
        // the rule applies to it.
        _products.Setup(p => p.IsMemberOfDeviceType(Psu, "SitopPsu8600")).Returns(true);
        _products.Setup(p => p.GetArticlePropertyValue(Psu, "OutputsCount")).Returns(ValueWithUnit.Create(4, Unit.Number));
        var consumer = AddConsumer(5.0);
        // The rule's wrapper receives only the product service and a text provider that returns
        // the same text for every key.
        var wrapper = (ServiceWrapper)RuntimeHelpers.GetUninitializedObject(typeof(ServiceWrapper));
        wrapper.ProductService = _products.Object;
        SetField(wrapper, "<TextProvider>k__BackingField", Mock.Of<ITextProvider<string>>(t => t.GetText(It.IsAny<string>()) == "Hedge every consumer."));
        var rule = new AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged(wrapper);

        rule.Execute(_model, []);
        Assert.Equal("Hedge every consumer.", StructureHelper.GetCnxErrorOption(_model).Value);

        // Assigning the only consumer to a module hedges every consumer, so running the rule again
        // has to clear the error text.
        StructureHelper.GetSelectiveHedgingAssignmentOption(_model, consumer).Value = "module";
        rule.Execute(_model, []);

        Assert.True(string.IsNullOrEmpty(StructureHelper.GetCnxErrorOption(_model).Value));
    }

    /// <summary>
    /// Each call builds a new connector over the shared manager mock, core and product service,
    /// with false as its last argument.
    /// </summary>
    private SelectiveHedgingConsumerConnector Connector() => new(_modules.Object, _core, _products.Object, false);

    private UserSelectionConfiguratorListElement AddConsumer(double current)
    {
        var consumer = UserSelectionConfiguratorListHelper.AddNewListElement(_model, StructureHelper.GetConsumerList(_model), _factory);
        StructureHelper.GetAssignToPsuOption(_model, consumer).Value = true;
        StructureHelper.GetCurrentConsumptionOption(_model, consumer).Value = current;
        return consumer;
    }

    /// <summary>A selectivity module unit on the page, with the product data of its article; returns its article option.</summary>
    private UserSelectionConfiguratorOptionalString AddModule(string mlfb, int channels, double amperesPerChannel)
    {
        // The module's channel count and current per channel are set up before its unit is added;
        // the option that is returned holds the unit's article number.
        _products.Setup(p => p.GetArticlePropertyValue(mlfb, "OutputsCount")).Returns(ValueWithUnit.Create(channels, Unit.Number));
        _products.Setup(p => p.GetArticlePropertyValue(mlfb, "OutputCurrentPerChannel")).Returns(ValueWithUnit.Create(amperesPerChannel, Unit.Ampere));
        var unit = UserSelectionConfiguratorListHelper.AddNewListElement(_model, StructureHelper.GetSelectivityModulesUnits(_model), _factory);
        var article = StructureHelper.GetArticleNumberOption(_model, unit);
        article.Value = mlfb;
        return article;
    }

    /// <summary>
    /// The field is looked up on the runtime type of the target, so a stale name makes GetField
    /// return null and the call throw.
    /// </summary>
    private static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);
}

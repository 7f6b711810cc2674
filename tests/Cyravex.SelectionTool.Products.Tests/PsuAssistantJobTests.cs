/*
 * Checks the power-supply assistant's current budget and supply proposal on the page graph its
 * factory builds. The constructor mocks the product service so that the power-supply device type
 * offers the three articles in Supplies, with their OutputCurrent read from that table. It also
 * creates a ServiceWrapper and the factory without running their constructors. Most tests add
 * consumers with AddConsumer and then call RunBudgetAndProposal, which executes the three rules in
 * order. The last test instead wires an engine core to the model, so that a single edit runs the
 * same rules through the core's change handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerSupplies;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The power-supply assistant: on the page model its factory builds, its own rules add up the consumers' 24 V currents,
/// add the reserve and propose the supplies that carry the total.
/// </summary>
public class PsuAssistantJobTests
{
    /// <summary>
    /// Output current in amperes of each article offered for the power-supply device type; the
    /// proposals are checked against these 5, 10 and 20 A.
    /// </summary>
    private static readonly Dictionary<string, double> Supplies = new()
    {
        ["6EP3333-8SB00-0AY0"] = 5,
        ["6EP3334-8SB00-0AY0"] = 10,
        ["6EP3336-8SB00-0AY0"] = 20
    };

    private readonly ServiceWrapper _serviceWrapper;
    private readonly PsuAssistantFactory _factory;
    private readonly IGraph _model;

    public PsuAssistantJobTests()
    {
        var productService = new Mock<IProductService>();
        // Only the power-supply device type gets these three articles; any other device type gets
        // an empty list.
        productService.Setup(p => p.GetArticlesForDeviceType(It.IsAny<string>(), It.IsAny<bool>(), It.IsAny<Cyravex.Business.EditionsFilterMode>(), It.IsAny<bool>()))
                      .Returns((string deviceType, bool _, Cyravex.Business.EditionsFilterMode _, bool _) =>
                          deviceType == DeviceTypes.PowerSupplies.SitopSmart ? Supplies.Keys : Enumerable.Empty<string>());
        // OutputCurrent is read from Supplies, so asking for an article that is not in the table
        // throws KeyNotFoundException.
        productService.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), "OutputCurrent"))
                      .Returns((string mlfb, string _) => ValueWithUnit.Create(Supplies[mlfb], Unit.Ampere));
        // Every article counts as a 24 V supply, and every text lookup returns the format "{0} A".
        var dc24Volt = Mock.Of<IDc24VoltCalculationService>(c => c.IsDc24VPowerSupply(It.IsAny<string>()) == true);
        var texts = Mock.Of<ITextAppComponent>(t => t.GetText(It.IsAny<string>()) == "{0} A");

        // The assistant's ServiceWrapper and factory constructors name 283's IPopupService and 024's IDialogService, which
        // this test host (no WindowsDesktop runtime) cannot load; both are created without those constructors and given
        // the services that the budget and proposal rules read.
        _serviceWrapper = (ServiceWrapper)RuntimeHelpers.GetUninitializedObject(typeof(ServiceWrapper));
        _serviceWrapper.ProductService = productService.Object;
        _serviceWrapper.TextAppComponent = texts;
        // AssistantMode and Dc24VoltCalculationService cannot be set from outside, so their
        // backing fields are written directly.
        SetReadOnly(_serviceWrapper, nameof(ServiceWrapper.AssistantMode), AssistantMode.Default);
        SetReadOnly(_serviceWrapper, nameof(ServiceWrapper.Dc24VoltCalculationService), dc24Volt);
        _factory = (PsuAssistantFactory)RuntimeHelpers.GetUninitializedObject(typeof(PsuAssistantFactory));
        // xUnit creates a new class instance for each test, so each test gets its own model from
        // the uninitialized factory.
        _model = _factory.CreateRootGraph();
    }

    [Fact]
    public void TheAssistantProposesTheSuppliesThatCarryTheConsumersPlusReserve()
    {
        // The three assigned consumers add up to 2.0 + 4.0 + 1.5 = 7.5 A; the 3.0 A consumer is
        // not assigned to the supply and is left out of the sum.
        AddConsumer(2.0);
        AddConsumer(4.0);
        AddConsumer(1.5);
        AddConsumer(3.0, assignedToSupply: false);
        StructureHelper.GetReserveOption(_model).Value = 2.5;

        RunBudgetAndProposal();

        Assert.Equal(7.5, StructureHelper.GetCurrentConsumptionSum(_model).Value);
        // 7.5 A plus the 2.5 A reserve gives 10.0 A, so the 5 A article is dropped, the 10 A and
        // 20 A articles are offered, and the smaller of the two is chosen.
        Assert.Equal(10.0, StructureHelper.GetTotalConsumptionPlusReserveOption(_model).Value);
        var proposal = StructureHelper.GetAvailablePowerSupplyOption(_model);
        Assert.Equal(["6EP3334-8SB00-0AY0", "6EP3336-8SB00-0AY0"], proposal.AvailableValues);
        Assert.Equal("6EP3334-8SB00-0AY0", proposal.Value);
    }

    [Fact]
    public void AConsumerAbove3ANeedsASupplyOf10AEvenForASmallBudget()
    {
        // One 3.5 A consumer with no reserve gives a budget of 3.5 A, yet the 5 A article is still
        // not offered.
        AddConsumer(3.5);

        RunBudgetAndProposal();

        Assert.Equal(3.5, StructureHelper.GetTotalConsumptionPlusReserveOption(_model).Value);
        Assert.DoesNotContain("6EP3333-8SB00-0AY0", StructureHelper.GetAvailablePowerSupplyOption(_model).AvailableValues);
    }

    [Fact]
    public void TheConcurrencyFactorScalesTheBudget()
    {
        AddConsumer(4.0);
        AddConsumer(4.0);
        // The factor is set as its display text: 8.0 A at 50 % gives 4.0 A, and with no reserve
        // the total stays at 4.0 A.
        StructureHelper.GetConcurrencyFactorOption(_model).Value = "50 %";

        RunBudgetAndProposal();

        Assert.Equal(8.0, StructureHelper.GetCurrentConsumptionSum(_model).Value);
        Assert.Equal(4.0, StructureHelper.GetCurrentConsumptionWithConcurrencyFactorSum(_model).Value);
        Assert.Equal(4.0, StructureHelper.GetTotalConsumptionPlusReserveOption(_model).Value);
    }

    [Fact]
    public void AnEditInTheAssistantRunsItsRulesUpToAProposal()
    {
        // The consumer starts out unassigned, so it adds nothing to the budget until the edit
        // below.
        var consumer = AddConsumer(4.0, assignedToSupply: false);
        ITriggeredAction[] rules = [new UpdateSumCurrentValues(_serviceWrapper), new SetTotalConsumptionPlusReserve(_serviceWrapper), new SetPowerSupplies(_serviceWrapper)];
        // 268's engine core, whose constructor names 024's IDialogService, set up as its constructor and LoadModel leave
        // it: its rule processor over the rules, the model, and its handler on the model's changes.
        var core = (UserSelectionConfiguratorCore)RuntimeHelpers.GetUninitializedObject(typeof(UserSelectionConfiguratorCore));
        // The processor type is looked up by its full name in the core's assembly and is built
        // from the rule array and an empty set of article actions.
        var processorType = typeof(UserSelectionConfiguratorCore).Assembly.GetType("Cyravex.Talnedor.Base.UserSelection.Engine.Core.UserSelectionConfiguratorProcessor")!;
        SetField(core, "_processor", Activator.CreateInstance(processorType, rules, Enumerable.Empty<IArticleAction>())!);
        SetField(core, "_persistenceManager", Mock.Of<IUserSelectionPersistenceManager>());
        SetField(core, "<Model>k__BackingField", _model);
        // Binding OnModelChanged by name to the model's ObjectChanged event makes the edit below
        // run the core's rule processing.
        _model.ObjectChanged += (ObjectChangedEventHandler)Delegate.CreateDelegate(typeof(ObjectChangedEventHandler), core, "OnModelChanged");

        // Assigning the 4.0 A consumer is the only edit, and its change alone has to produce the
        // 4.0 A total and the choice of the 10 A article.
        StructureHelper.GetAssignToPsuOption(_model, consumer).Value = true;

        Assert.Equal(4.0, StructureHelper.GetTotalConsumptionPlusReserveOption(_model).Value);
        Assert.Equal("6EP3334-8SB00-0AY0", StructureHelper.GetAvailablePowerSupplyOption(_model).Value);
    }

    private UserSelectionConfiguratorListElement AddConsumer(double current, bool assignedToSupply = true)
    {
        // Each call appends a new element to the consumer list, initialized by the factory; the
        // supply assignment is set before the current.
        var consumer = UserSelectionConfiguratorListHelper.AddNewListElement(_model, StructureHelper.GetConsumerList(_model), _factory);
        StructureHelper.GetAssignToPsuOption(_model, consumer).Value = assignedToSupply;
        StructureHelper.GetCurrentConsumptionOption(_model, consumer).Value = current;
        return consumer;
    }

    /// <summary>The assistant's rules for the budget and the proposal, in the order its factory registers them.</summary>
    private void RunBudgetAndProposal()
    {
        // Each rule runs once, in this order, over the whole model; the empty list means that no
        // objects are marked as changed.
        ITriggeredAction[] rules = [new UpdateSumCurrentValues(_serviceWrapper), new SetTotalConsumptionPlusReserve(_serviceWrapper), new SetPowerSupplies(_serviceWrapper)];
        foreach (var rule in rules)
        {
            rule.Execute(_model, Enumerable.Empty<UserSelectionConfiguratorBusinessObject>());
        }
    }

    /// <summary>
    /// The value is written into the hidden backing field of a read-only auto-property, reached by
    /// its bracketed name.
    /// </summary>
    private static void SetReadOnly(object target, string property, object value) => SetField(target, $"<{property}>k__BackingField", value);

    private static void SetField(object target, string field, object value)
    {
        // GetField searches the object's runtime type, so a private field declared only on a base
        // class is not found, and the null-forgiving call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, value);
    }
}

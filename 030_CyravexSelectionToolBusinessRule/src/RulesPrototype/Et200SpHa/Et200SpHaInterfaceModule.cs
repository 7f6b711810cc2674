/*
 * Wraps a solution-graph module as an SP HA interface module and derives its redundant, dummy and
 * initialized state from its accessories, its article number and a property stored on the module.
 * CreateMatchingRedundantIm adds a partner IM to the device through the device modifier, then
 * wraps it with the SP HA solution adapter. When the added article does not come back as a Module,
 * a null interface module is returned instead. The redundancy and compact-carrier checks are
 * article-group tests on the accessories.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaInterfaceModule : Module, IEt200SpHaInterfaceModule
{
    /// <summary>
    /// The dummy article number and its accessory, added when the IM is not redundant.
    /// </summary>
    private const string SingleImLeftHalfDummy = "TST_0000016-ET-200-SP-HA";
    private const string SingleImLeftHalfAccessory = "TST_0000016-ET-200-SP-HA_Accessory";
    private readonly IEt200SpHaSolutionAdapter _spHaSolutionAdapter;

    public Et200SpHaInterfaceModule(Cyravex.Business.SelectionTool.Model.Module module,
        IProductService productService,
        Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
        ISolutionAdapter solutionAdapter,
        IEt200SpHaSolutionAdapter spHaSolutionAdapter,
        IDeviceModifier deviceModifier) : base(module, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
        _spHaSolutionAdapter = spHaSolutionAdapter;
    }

    /// <summary>
    /// True when any accessory is in both the ImCarrierModule and Redundant groups. An IM with no
    /// accessories counts as non-redundant.
    /// </summary>
    public bool IsRedundant => Accessories()
        .Any(IsRedundantImCarrierModule);

    /// <summary>
    /// Exact string match, so only this one article number counts as a dummy.
    /// </summary>
    public bool IsDummy => Mlfb.Equals(SingleImLeftHalfDummy);

    public bool IsInitialized
    {
        // The flag lives on the wrapped module, so every wrapper around the same module sees the
        // same value.
        get => WrappedModule.GetProperty("InitializedByAutoRule").IsTruthy();
        set => WrappedModule.SetProperty("InitializedByAutoRule", value);
    }

    /// <summary>
    /// There are three cases. A redundant IM is copied with its article number and accessory list.
    /// An IM with a compact carrier gets a bare dummy in any slot. Any other IM gets the dummy
    /// together with its dummy accessory.
    /// </summary>
    public IEt200SpHaInterfaceModule CreateMatchingRedundantIm()
    {
        if (IsRedundant)
        {
            var addedArticle = DeviceModifier.AddArticleWithAccessories(Mlfb,
                    Accessories().Select(a => a.Mlfb))
                as Cyravex.Business.SelectionTool.Model.Module;
            // The `as` cast gives null when the modifier returns null or a non-Module, and the
            // null interface module is used in that case.
            var newInterfaceModule =
                addedArticle is null ?
                new Et200SpHaNullInterfaceModule() :
                _spHaSolutionAdapter.CreateInterfaceModule(addedArticle);
            // Only the first redundant carrier accessory of the copy is marked not ordered, with
            // quantity 0.
            var addedNonRedundantIm = newInterfaceModule.Accessories().FirstOrDefault(IsRedundantImCarrierModule);

            if (addedNonRedundantIm is not null)
            {
                addedNonRedundantIm.SetProperty("IsOrder", false);
                addedNonRedundantIm.SetProperty("ProposedOrderQuantity", 0);
            }
            return newInterfaceModule;
        }

        if (Accessories().Any(IsCompactCarrier))
        {
            var dummy = DeviceModifier.AddArticleToAnySlot(SingleImLeftHalfDummy) as Cyravex.Business.SelectionTool.Model.Module;
            var newInterfaceModule =
                dummy is null ?
                new Et200SpHaNullInterfaceModule() :
                _spHaSolutionAdapter.CreateInterfaceModule(dummy);
            return SetDummyProperties(newInterfaceModule);
        }

        var imWithDummyAccessory = DeviceModifier.AddArticleWithAccessories(
                SingleImLeftHalfDummy,
                new[] { SingleImLeftHalfAccessory })
            as Cyravex.Business.SelectionTool.Model.Module;
        var imWithDummy =
            imWithDummyAccessory is null ?
            new Et200SpHaNullInterfaceModule() :
            _spHaSolutionAdapter.CreateInterfaceModule(imWithDummyAccessory);
        return SetDummyProperties(imWithDummy);
    }

    /// <summary>
    /// Marks the whole dummy IM as not ordered and returns the same instance so it can be chained.
    /// </summary>
    private static IEt200SpHaInterfaceModule SetDummyProperties(IEt200SpHaInterfaceModule accessory)
    {
        accessory.SetProperty("IsOrder", false);
        accessory.SetProperty("ProposedOrderQuantity", 0);
        return accessory;
    }

    private static bool IsRedundantImCarrierModule(IAccessory a)
    {
        return a.IsMemberOfArticleGroup("ImCarrierModule") && a.IsMemberOfArticleGroup("Redundant");
    }

    private static bool IsCompactCarrier(IAccessory a)
    {
        return a.IsMemberOfArticleGroup("ImCarrierModule") && a.IsMemberOfArticleGroup("CompactCarrierModule");
    }
}

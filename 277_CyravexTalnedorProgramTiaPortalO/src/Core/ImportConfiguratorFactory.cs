/*
 * Builds the option graph of the import configurator and supplies the triggered actions that react
 * to it. CreateRootGraph creates a new graph, adds a root composition and then one composition per
 * page: conflict, MlfbConvertPage, accessory, unknown devices and result. Only the conflict and
 * accessory pages receive options: a single string option for conflict repair, and a set of bool
 * and string options for accessories. TriggeredActions hands out action objects that all share the
 * service wrapper given to the constructor, while ArticleActions is always empty.
 */
namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

using System.Collections.Generic;
using System.Linq;

using Graph;

using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

using TriggeredActions;

public class ImportConfiguratorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
{
    /// <summary>
    /// Shared by every triggered action the factory creates; the same instance goes to each
    /// constructor.
    /// </summary>
    private readonly ServiceWrapper _serviceWrapper;

    public ImportConfiguratorFactory(ServiceWrapper serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
    }

    /// <summary>
    /// This factory contributes no article actions; callers always get an empty sequence.
    /// </summary>
    public IEnumerable<IArticleAction> ArticleActions => Enumerable.Empty<IArticleAction>();

    /// <summary>
    /// An iterator: each enumeration constructs sixteen fresh action objects in this fixed order,
    /// so two enumerations never return the same instances.
    /// </summary>
    public IEnumerable<ITriggeredAction> TriggeredActions
    {
        get
        {
            yield return new ConflictRepairValues(_serviceWrapper);
            // The accessory value and visibility actions each get their own ConnectionFactory
            // instance, both built on the same service wrapper.
            yield return new AccessoryValues(_serviceWrapper, new TriggeredActions.AccessoryDisplayInspectors.ConnectionFactory(_serviceWrapper));
            yield return new AccessoryVisibility(_serviceWrapper, new TriggeredActions.AccessoryDisplayInspectors.ConnectionFactory(_serviceWrapper));
            yield return new BaseUnitValues(_serviceWrapper);
            yield return new MlfbConverterPageVisibility(_serviceWrapper);
            yield return new UnknownDevicesVisibility(_serviceWrapper);
            yield return new ConflictPageVisibility(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.S71500OptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.S7300OptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.S7400OptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200SpOptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200SpBaseUnitOptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200SOptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200MOptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200MpOptionChanged(_serviceWrapper);
            yield return new TriggeredActions.AccessoryChangeAdapter.Et200IspOptionChanged(_serviceWrapper);
        }
    }

    /// <summary>
    /// Adds the accessory page under the root, then its visibility flags and its value options;
    /// both helpers attach to the page composition returned here.
    /// </summary>
    private void AddAccessoryPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AccessoryPage", root);
        this.AddVisibilityTags(model, page);
        this.AddOptions(model, page);
    }

    /// <summary>
    /// Registers nine bool options directly on the accessory page; eight use short keys such as
    /// S71500, and one uses the base-units visibility key.
    /// </summary>
    private void AddVisibilityTags(IGraph model, UserSelectionConfiguratorComposition page)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "S71500", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "S7300", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "S7400", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ET200SP", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOptionsVisibility", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ET200S", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ET200ISP", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ET200MP", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ET200M", page, this);
    }

    /// <summary>
    /// Adds string options to the accessory page, except the base-unit options, which go into a
    /// nested composition so they sit one level below the page.
    /// </summary>
    private void AddOptions(IGraph model, UserSelectionConfiguratorComposition page)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S71500Accessory_MemoryCardMlfbOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S71500Accessory_FrontPlugOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S7300Accessory_MemoryCardMlfbOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S7300Accessory_FrontPlugOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S7400Accessory_MemoryCardMlfbOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_S7400Accessory_FrontPlugOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_MemoryCardMlfbOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_BusAdapterOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200MPAccessory_FrontPlugOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200MAccessory_FrontPlugOption", page, this);

        // asd is the nested composition for base units; its four connection options are strings,
        // while temperature compensation is the only bool among them.
        UserSelectionConfiguratorComposition asd = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption", page);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption", asd, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption", asd, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption", asd, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption", asd, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation", asd, this);

        // These last three options go back on the page itself, not on asd.
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200SAccessory_TerminalModuleOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200ISPAccessory_PowerSupplyOption", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryPage_ET200ISPAccessory_TerminalModuleOption", page, this);
    }

    /// <summary>
    /// The conflict page holds one string option keyed by ConflictHelper.ConflictRepairOptionKey,
    /// so this page and any code using that constant refer to the same option.
    /// </summary>
    private void AddConflictPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition conflictPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "ConflictPage", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, ConflictHelper.ConflictRepairOptionKey, conflictPage, this);
    }

    /// <summary>
    /// Only the composition is added; this page gets no options.
    /// </summary>
    private void AddMlfbConvertPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition convertPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "MlfbConvertPage", root);
    }

    /// <summary>
    /// Like the MlfbConvertPage page, the result page is a bare composition with no options.
    /// </summary>
    private void AddResultPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition resultPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "ResultPage", root);
    }

    /// <summary>
    /// Same pattern: a composition under the root with no options.
    /// </summary>
    private void AddUnknownDevicesPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition unknownDevicesPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "UnknownDevicesPage", root);
    }

    /// <summary>
    /// Overrides the base initializer so that an optional bool is cleared by calling the option's
    /// own ClearValue.
    /// </summary>
    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option) => option.ClearValue();

    /// <summary>
    /// Each call starts from a new GraphFactory and returns the graph it creates, with the root and
    /// all five pages already in place.
    /// </summary>
    public IGraph CreateRootGraph()
    {
        IGraph model = new GraphFactory().CreateGraph();
        // Switched on before the root or any page is added, so it is already set while the
        // compositions are created.
        model.RaiseAggregatesObjectChanged = true;

        // All five page helpers receive this root and attach their compositions directly beneath
        // it.
        UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "ImportConfigurator");
        this.AddConflictPage(model, root);
        this.AddMlfbConvertPage(model, root);
        this.AddAccessoryPage(model, root);
        this.AddUnknownDevicesPage(model, root);
        this.AddResultPage(model, root);
        return model;
    }
}

/*
 * Builds the option graph for this software configurator and supplies the engine with the objects
 * that act on it. CreateRootGraph creates a root composition holding a MainPage and an empty
 * Overview page. The MainPage holds the ExistingIpc and Connection string options and the
 * ExistingProcessors, Software and AllSoftware lists. When a list gains elements,
 * InitializeListElement gives each element its sub-options, and CreateNewListElementViewModel
 * picks the view model from the name of the owning list. The factory passes itself to the actions
 * that resize lists, and to UpdateCount, as the model initializer.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.ArticleAction;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core;

public class SimaticNetSoftwareConfiguratorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
{
    /// <summary>
    /// Source of the solution graph, the product service and the existing CP data; the same
    /// instance is also handed to every triggered action built here.
    /// </summary>
    private readonly SimaticNetSoftwareConfiguratorMetaInfos _metaInfos;

    public SimaticNetSoftwareConfiguratorFactory(SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
    {
        _metaInfos     = metaInfos;
        // Both properties hold iterator sequences, because GetTriggeredActions and
        // GetArticleActions use yield return, so each enumeration of TriggeredActions or
        // ArticleActions constructs fresh action objects instead of reusing one set.
        TriggeredActions = GetTriggeredActions(_metaInfos);
        ArticleActions   = GetArticleActions();
    }

    public IEnumerable<IArticleAction> ArticleActions { get; }
    /// <summary>
    /// The factory is its own initializer, since it derives from ModelInitializer and overrides the
    /// list and option hooks below.
    /// </summary>
    public IModelInitializer ModelInitializer => this;
    public IEnumerable<ITriggeredAction> TriggeredActions { get; }

    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
    {
        option.ClearValue();
    }

    protected override void ClearList(IGraph model, UserSelectionConfiguratorList list)
    {
        // Lists are cleared only while no connection type is chosen; once the Connection option
        // has a value this returns and leaves every list as it is.
        if (SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model).HasValue)
        {
            return;
        }

        // Matched by full TreeId, the dotted path from the root name through MainPage to the list
        // name. ExistingProcessors is resized to the number of existing CPs instead of being
        // emptied, while both software lists go to zero rows; lists with any other TreeId are left
        // unchanged.
        switch (list.TreeId)
        {
            case "SimaticNetSoftwareConfigurator.MainPage.ExistingProcessors":
                var existingCps = SimaticNetSoftwareConfiguratorHelper.GetExistingCps(_metaInfos).ToList();
                UserSelectionConfiguratorListHelper.UpdateCount(model, list, existingCps.Count, this);
                break;
            case "SimaticNetSoftwareConfigurator.MainPage.Software":
            case "SimaticNetSoftwareConfigurator.MainPage.AllSoftware":
                UserSelectionConfiguratorListHelper.UpdateCount(model, list, 0, this);
                break;
        }
    }

    /// <summary>
    /// The names given here are the ones the triggered actions return from Triggers (ExistingIpc,
    /// Connection) and the ones the list-name switches below dispatch on.
    /// </summary>
    private void CreateMainPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        var mainPage = UserSelectionConfiguratorCompositionHelper.AddComposition(
            model, "MainPage", root);

        UserSelectionConfiguratorCompositionHelper.AddOptionString(
            model, "ExistingIpc", mainPage, this);

        UserSelectionConfiguratorCompositionHelper.AddList(
            model, "ExistingProcessors", mainPage, this);

        UserSelectionConfiguratorCompositionHelper.AddList(
            model, "Software", mainPage, this);

        UserSelectionConfiguratorCompositionHelper.AddList(
            model, "AllSoftware", mainPage, this);

        UserSelectionConfiguratorCompositionHelper.AddOptionString(
            model, "Connection", mainPage, this);
    }

    public override ListElementViewModel CreateNewListElementViewModel(
        IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorListElement listElementModel)
    {
        // Chooses by the name of the list that owns the element; ProcessorSoftware is the nested
        // list inside each ExistingProcessors row, and its rows share the software view model. Any
        // other list name throws.
        var parentList = core.GetParentList(listElementModel);
        switch (parentList.Name)
        {
            case "ExistingProcessors":
                return new CommunicationProcessorViewModel(core, listElementModel);
            case "Software":
            case "AllSoftware":
            case "ProcessorSoftware":
                return new SoftwareItemViewModel(core, listElementModel);
            default:
                throw new SimaticNetSoftwareConfiguratorException(
                    "Tried to create ViewModel for unknown list type.");
        }
    }

    private void CreateOverviewPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorCompositionHelper.AddComposition(
            model, "Overview", root);
    }

    public IGraph CreateRootGraph()
    {
        var                                 model = new GraphFactory().CreateGraph();
        model.RaiseAggregatesObjectChanged = true;

        // The root name is also the trigger name of InitializeMainPage, SetExistingCpIpcs,
        // SetCommunicationProcessors and SetExistingCpIpcVisibility.
        var root = UserSelectionConfiguratorCompositionHelper.AddRoot(model,
            "SimaticNetSoftwareConfigurator");

        CreateMainPage(model, root);
        CreateOverviewPage(model, root);

        return model;
    }

    private static IEnumerable<IArticleAction> GetArticleActions()
    {
        yield return new SimaticNetSoftwareArticles();
    }

    /// <summary>
    /// Counts the accessories of the device with the given id whose article number belongs to the
    /// CommunicationProcessor article group; for example, a device with three accessories, two of
    /// them CPs, gives 2.
    /// </summary>
    private int GetCommunicationProcessorsCount(string id)
    {
        var currentDevice = _metaInfos.SolutionGraph.GetIdentifiable<Business.SelectionTool.Model.Device>(id);

        var commProcCount = _metaInfos.SolutionGraph.GetAccessories(currentDevice)
                                      .Count(acc => _metaInfos.ProductService.IsMemberOfArticleGroup(
                                                 acc.Mlfb,
                                                 "CommunicationProcessor"
                                             ));
        return commProcCount;
    }

    /// <summary>
    /// Actions are yielded in this fixed order, and the three that resize lists also get this
    /// factory as their model initializer.
    /// </summary>
    private IEnumerable<ITriggeredAction> GetTriggeredActions(
        SimaticNetSoftwareConfiguratorMetaInfos metaInfos)
    {
        yield return new InitializeMainPage(metaInfos);
        yield return new SetExistingCpIpcs(metaInfos);
        yield return new SetCommunicationProcessors(metaInfos, this);
        yield return new SetAvailableSoftware(metaInfos, this);
        yield return new SetAllSoftware(metaInfos, this);
        yield return new SetExistingCpIpcVisibility(metaInfos);
    }

    /// <summary>
    /// Each ExistingProcessors row gets a SoftwareStatus flag, the option holding the CP article
    /// number, and its own ProcessorSoftware list, which SetCommunicationProcessors fills per CP.
    /// </summary>
    private void InitializeExistingProcessor(IGraph model, UserSelectionConfiguratorComposition element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(
            model, "SoftwareStatus", element, this, false);

        UserSelectionConfiguratorCompositionHelper.AddOptionString(
            model, "ExistingProcessorMlfb", element, this);

        UserSelectionConfiguratorCompositionHelper.AddList(
            model, "ProcessorSoftware", element, this);
    }

    public override void InitializeListElement(
        IGraph model, UserSelectionConfiguratorList list,
        UserSelectionConfiguratorListElement element)
    {
        // Dispatches by list name like the view-model method above; the set of names must stay in
        // step between the two, or new rows throw in one of them.
        switch (list.Name)
        {
            case "ExistingProcessors":
                InitializeExistingProcessor(model, element);
                break;
            case "Software":
            case "AllSoftware":
            case "ProcessorSoftware":
                InitializeSoftware(model, element);
                break;
            default:
                throw new SimaticNetSoftwareConfiguratorException(
                    "Tried to create list element for unknown list type.");
        }
    }

    /// <summary>
    /// Rows of all three software lists get a SoftwareChosen flag and the SoftwareMlfb option that
    /// the actions fill with a single article each.
    /// </summary>
    private void InitializeSoftware(IGraph model, UserSelectionConfiguratorComposition element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(
            model, "SoftwareChosen", element, this, false);

        UserSelectionConfiguratorCompositionHelper.AddOptionString(
            model, "SoftwareMlfb", element, this);
    }
}

/*
 * Factory for software devices whose type string comes from the constructor. Adding an article
 * normally defers to BasicDeviceFactory. A PLCSIM-group article on a "STEP7V18" device takes a
 * different path: it loads the Software.capd product definition and steps its graph through a
 * fixed series of selections. It then stores the resulting path values on the device extension and
 * adds every article the configuration wizard derives. CanAddArticle accepts only such PLCSIM
 * articles, and only while the device is absent or still has no articles.
 */
using System;
using System.IO;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>
/// Erzeugt Software-Devices. Als Sonderbehandlung werden PLCSIM-Artikel bei Devices des Typs "STEP7V18"
/// über die Produktdefinition konfiguriert.
/// </summary>
internal class SoftwareDeviceFactory : BasicDeviceFactory
{
    /// <inheritdoc />
    public SoftwareDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, string deviceTypeId, bool modifyExistingDevice)
     : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
    {
        // The type is stored per instance, unlike sibling factories that return a constant;
        // IsPlcSimArticle compares it against "STEP7V18".
        DeviceType = deviceTypeId;
    }

    /// <inheritdoc />
    protected override string DeviceType { get; }

    /// <inheritdoc />
    public override Article AddArticle(string mlfb)
    {
        // Only PLCSIM-group articles on a "STEP7V18" device go through the product-definition
        // route; all others use the base behaviour.
        if (IsPlcSimArticle(mlfb))
        {
            return AddPlcSimArticle(mlfb);
        }

        return base.AddArticle(mlfb);
    }

    private Article AddPlcSimArticle(string mlfb)
    {
        // The definition file is expected under the data location in a "Software" folder, as
        // "Software.capd".
        var productDefinitionFilePath = Path.Combine(ServiceLocator.Current.GetInstance<IXmlResourceService>().GetDataLocation(), "Software", "Software.capd");

        // If the file is missing, nothing is added and the caller receives null.
        if (!File.Exists(productDefinitionFilePath))
        {
            return null;
        }

        var configurationWizardService = ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
        // The graph is loaded for the "STEP7V18" definition, whose groups are looked up below.
        var processableGraph = configurationWizardService.GetProductDefinitionGraph(productDefinitionFilePath, "STEP7V18");

        // A null graph from the wizard service also ends with null and no articles added.
        if (processableGraph == null)
        {
            return null;
        }

        // The selection helpers need the product-definition view of the graph, so the processable
        // graph's inner graph is cast.
        var graph = (IProductDefinitionGraph)processableGraph.Graph;

        // Each selection reprocesses the graph before the next one runs, so every lookup sees the
        // state left by the earlier choices; reordering these calls changes what the later lookups
        // find.
        SelectListValue(graph, processableGraph, "STEP7V18", "STEP7 CPU Typauswahl", "S7-1500");
        SelectListValue(graph, processableGraph, "STEP7V18", "STEP7 F-CPU Auswahl", "F-CPU NEIN");
        SelectListValue(graph, processableGraph, "STEP7V18", "STEP 7 vorhanden?", "vorhanden");
        SelectListValue(graph, processableGraph, "STEP7V18", "Auswahl Konfiguration", "ES Optionen");
        SelectListValue(graph, processableGraph, "Optionen ES", "AuswahlOptionen", "PLCSIM Adv.");
        // "PLCSIM Vorhanden" is set to true only when the article's "SoftwareVersion" property
        // equals "Update"; any other value, including a different version string, gives false.
        var isUpdate = ProductService.GetArticlePropertyValue(mlfb, "SoftwareVersion") == "Update".As(Unit.String);
        SelectBool(graph, processableGraph, "PLCSIM Advanced", "PLCSIM Vorhanden", isUpdate);
        // The article's "SoftwareDeliveryType" text is used verbatim as the name of the
        // "Lieferform" list value.
        var deliveryType = ProductService.GetArticlePropertyValue(mlfb, "SoftwareDeliveryType").AsString();
        SelectListValue(graph, processableGraph, "PLCSIM Advanced", "Lieferform", deliveryType);
        SelectListValue(graph, processableGraph, "PLCSIM Advanced", "SUS Lieferform", "kein SUS");
        // Path values are collected with UseHasUserValue and copied onto the device extension,
        // which is created first if the device has none.
        var graphPathValues = processableGraph.GetGraphPathValues(GraphPathValuesSelectMode.UseHasUserValue);
        IdentifiableAssociationHelper.SetGraphPathProperties(GetDeviceExtension(), graphPathValues);
        var articles = configurationWizardService.GetArticles(graph);
        Article result = null;

        // Each derived article is added through base.AddArticle rather than this override, so the
        // PLCSIM branch is not re-entered. Only the article whose identifier equals the requested
        // one is returned; if none matches, the result is null although the other articles were
        // still added.
        foreach (var article in articles)
        {
            var newArticle = base.AddArticle(article.Mlfb);

            if (newArticle.Mlfb == mlfb)
            {
                result = newArticle;
            }
        }

        // After the wizard-derived articles are in place, the device is marked as no longer
        // incomplete.
        Device.SetProperty("ConfigurationIncomplete", false, true);

        return result;
    }

    /// <inheritdoc />
    public override bool CanAddArticle(string articleMlfb)
    {
        // Example: with DeviceType "STEP7V18", no articles on the device and a PLCSIM-group
        // article, this returns true; a device of any other type always gets false.
        return (Device == null || !SolutionGraph.GetArticles(Device).Any()) && IsPlcSimArticle(articleMlfb);
    }

    private IdentifiableAssociation GetDeviceExtension()
    {
        // An existing extension is reused; otherwise an association from the device to itself is
        // created and added to the solution graph.
        var deviceExtension = Device.GetDeviceExtension(SolutionGraph);

        if (deviceExtension != null)
        {
            return deviceExtension;
        }

        var association = SolutionFactory.CreateIdentifiableAssociation(Device, Device);
        Device.Add(association, SolutionGraph);

        return association;
    }

    private bool IsPlcSimArticle(string mlfb)
    {
        // Both conditions must hold, so PLCSIM articles on other software device types follow the
        // normal path.
        return DeviceType == "STEP7V18" && ProductService.IsMemberOfArticleGroup(mlfb, "PLCSIM");
    }

    private static void SelectBool(IProductDefinitionGraph graph, IProcessableGraph processableGraph, string groupName, string optionName, bool value)
    {
        // Groups and options are matched by name, and the first match wins; the graph is processed
        // right after the value is set.
        var group = graph.Nodes.OfType<Group>().FirstOrDefault(g => g.Name == groupName);
        var option = graph.GetOptionsFromGroup(group).FirstOrDefault(n => n.Name == optionName);
        ProcessorValueHelper.SetOptionValue(graph, option, value);
        processableGraph.Process();
    }

    private static void SelectListValue(IProductDefinitionGraph graph, IProcessableGraph processableGraph, string groupName, string listName, string valueName)
    {
        var group = graph.Nodes.OfType<Group>().FirstOrDefault(g => g.Name == groupName);
        // The "as" cast yields null when the named option exists but is not an option list.
        var list = graph.GetOptionsFromGroup(group).FirstOrDefault(n => n.Name == listName) as OptionList;
        var listValue = graph.GetOptionListValuesFromOption(list).FirstOrDefault(n => n.Name == valueName);
        SelectListValue(graph, list, listValue);

        processableGraph.Process();
    }

    /// <summary>
    /// Selektiert den Wert einer Auswahlliste.
    /// </summary>
    /// <param name="graph"></param>
    /// <param name="list"></param>
    /// <param name="listValue"></param>
    public static void SelectListValue(IProductDefinitionGraph graph, OptionList list, OptionListValue listValue)
    {
        // Selecting a list value means setting the list option to true, with the chosen value
        // passed along.
        ProcessorValueHelper.SetOptionValue(graph, list, true, listValue);
    }
}

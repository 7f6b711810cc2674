// Missing from the first commit: the inspectors of the ET200SP base unit wiring options (ConnectionFactory creates them); an option
// shows when the family holds modules of the signal kind it wires (the article groups 016's BaseUnitCalculatorService reads).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors.BaseUnitOptions;

internal abstract class BaseUnitOptionDisplayInspector : VisibilityInspector
{
    private readonly string[] _articleGroups;

    protected BaseUnitOptionDisplayInspector(ServiceWrapper serviceWrapper, params string[] articleGroups)
        : base(serviceWrapper)
    {
        _articleGroups = articleGroups;
    }

    protected override IEnumerable<Article> FilterArticles(IEnumerable<Article> articles)
    {
        return articles.Where(article => _articleGroups.Any(group => ServiceWrapper.ProductService.IsMemberOfArticleGroup(article.Mlfb, group)));
    }

    /// <summary>
    /// The wiring options sit in the base unit composition of the accessory page.
    /// </summary>
    public override UserSelectionConfiguratorBusinessObject GetOption(IGraph model, string optionName)
    {
        return StructureHelper.GetOptionalBaseUnitString(model, optionName);
    }

    public override bool ShouldBeDisplayed(string deviceTypeId)
    {
        return GetArticlesOfInterest(deviceTypeId).Any();
    }
}

internal class BaseUnitAiOptionDisplayInspector(ServiceWrapper serviceWrapper) : BaseUnitOptionDisplayInspector(serviceWrapper, "AnalogInput");

internal class BaseUnitAqOptionDisplayInspector(ServiceWrapper serviceWrapper) : BaseUnitOptionDisplayInspector(serviceWrapper, "AnalogOutput");

internal class BaseUnitDiOptionDisplayInspector(ServiceWrapper serviceWrapper) : BaseUnitOptionDisplayInspector(serviceWrapper, "DigitalInput");

internal class BaseUnitDqOptionDisplayInspector(ServiceWrapper serviceWrapper) : BaseUnitOptionDisplayInspector(serviceWrapper, "DigitalOutput");

/// <summary>
/// Temperature compensation concerns analog modules, and is a bool in the base unit composition.
/// </summary>
internal class BaseUnitTemperaturCompensationOptionDisplayInspector(ServiceWrapper serviceWrapper)
    : BaseUnitOptionDisplayInspector(serviceWrapper, "AnalogInput", "AnalogOutput")
{
    public override UserSelectionConfiguratorBusinessObject GetOption(IGraph model, string optionName)
    {
        return StructureHelper.GetOptionalBaseUnitBool(model, optionName);
    }
}

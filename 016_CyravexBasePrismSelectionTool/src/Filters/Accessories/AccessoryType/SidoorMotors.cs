/*
 * Narrows the accessory options for a sidoor motor article. FilterItems finds the group named
 * Accessories and hides its advanced-only options when the motor is a basic or EC type. It then
 * removes accessories whose door-weight range does not fit the motor's maximum door weight, both
 * by zeroing count-setting actions and through the article lists. MapAccessoryMlfbs passes
 * articles through untouched, and HasAccessoriesType always returns true.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

/// <summary>
/// Worker class to filter out some sidoor selection options
/// </summary>
[CalculationNodeRelation("1e5f799a-40bf-435b-b84b-ce8a5dfd06f7", RelationTypes.AccessoryTypeToPlaceholderFilter)]
internal partial class SidoorMotors : IAccessoryTypeFilter
{
    /// <summary>
    /// Source of article property values such as door weights and motor type flags.
    /// </summary>
    private readonly IProductService _productService;

    private const string AccessoriesGroup = "Accessories";

    public SidoorMotors(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Filter the available motor doors, and remove options that make no sense for this application
    /// </summary>
    /// <param name="accessoryTypeGraph">The accessory type graph</param>
    /// <param name="catalogMlfb">The article catalog mlfb</param>
    /// <param name="accessoryGroups">The currently selectable accessory groups</param>
    /// <param name="device">The device</param>
    /// <param name="slot">The slot</param>
    /// <param name="solutionGraph">The solution graph</param>
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph,
        string? catalogMlfb,
        IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group> accessoryGroups,
        Device device,
        Slot slot, ISolutionGraph solutionGraph)
    {
        // Takes the first group named Accessories; both filters below act on this same group.
        var accessoriesGroup = accessoryGroups.FirstOrDefault(item => item.Name == AccessoriesGroup);

        FilterByMotorType(catalogMlfb!, accessoryTypeGraph, accessoriesGroup!);
        FilterByDoorWeight(catalogMlfb!, accessoryTypeGraph, accessoriesGroup!);
    }

    private void FilterByDoorWeight(string catalogMlfb, IProductDefinitionGraph accessoryTypeGraph, global::Cyravex.Business.ProductDefinition.Model.Structure.Group accessoriesGroup)
    {
        // Materialised once, so the product-service lookups run a single time and the same set
        // feeds both removal steps.
        var accessoryMlfbsToRemove = AccessoryMlfbsToRemove(catalogMlfb, accessoryTypeGraph).ToList();

        RemoveFromConditionedActions(accessoryMlfbsToRemove, accessoryTypeGraph);
        RemoveFromArticleLists(accessoryMlfbsToRemove, accessoryTypeGraph, accessoriesGroup);
    }

    /// <summary>
    /// Clears the default state and the user's choice, so the option is neither shown nor
    /// preselected.
    /// </summary>
    private void DisableArticleOption(ArticleOptionValue articleOption)
    {
        articleOption.DefaultActive = false;
        articleOption.DefaultVisible = false;
        articleOption.UserSelected = false;
    }

    /// <summary>
    /// Visits every action expression of every conditioned action; each one that references a
    /// removed article gets its destination constant set to zero.
    /// </summary>
    private void RemoveFromConditionedActions(ICollection<string> accessoryMlfbsToRemove, IProductDefinitionGraph accessoryTypeGraph)
    {
        foreach (var conditionedAction in accessoryTypeGraph.GetConditionedActions())
        {
            foreach (var actionExpression in accessoryTypeGraph.GetActionExpressions(conditionedAction))
            {
                if (IsRemovedAccessorySetter(actionExpression, accessoryMlfbsToRemove, accessoryTypeGraph))
                {
                    SetAccessoryCountToZero(actionExpression, accessoryTypeGraph);
                }
            }
        }
    }

    /// <summary>
    /// An article is removed if it has a MaxDoorWeight below the motor's maximum, or a
    /// MinDoorWeight above it. Example with a motor maximum of 120: an accessory with maximum 100
    /// goes, one with minimum 150 goes, and one spanning 50 to 200 stays.
    /// </summary>
    private IEnumerable<string> AccessoryMlfbsToRemove(string catalogMlfb,
        IProductDefinitionGraph accessoryTypeGraph)
    {
        var motorDoorWeight = MaxDoorWeight(catalogMlfb);

        return accessoryTypeGraph.GetArticles()
            .Where(acc =>
                !MaxDoorWeight(acc.Mlfb).IsNull && MaxDoorWeight(acc.Mlfb) < motorDoorWeight ||
                MinDoorWeight(acc.Mlfb) > motorDoorWeight)
            .Select(art => art.Mlfb);
    }

    private bool IsRemovedAccessorySetter(ActionExpression actionExpression,
        IEnumerable<string> accessoryMlfbsToRemove, IProductDefinitionGraph accessoryTypeGraph)
    {
        return accessoryTypeGraph.GetOperands(actionExpression).Any(o =>
        {
            // Only operands that target an Article are matched by article number; other operand
            // targets never mark the expression.
            bool condition = o.Target is global::Cyravex.Business.ProductDefinition.Model.Article.Article article &&
                accessoryMlfbsToRemove.Contains(article.Mlfb);

            return condition;
        });
    }

    private void SetAccessoryCountToZero(ActionExpression actionExpression, IProductDefinitionGraph accessoryTypeGraph)
    {
        // Only the first destination operand is changed; an expression without one is left as it
        // is.
        Operand? destinationOperand = accessoryTypeGraph
            .GetOperands(actionExpression)
            .FirstOrDefault(o => o.Position == OperandPositions.Destination);

        if (null != destinationOperand)
        {
            // The constant is stored as text, so zero is written as the string "0".
            destinationOperand.ConstantValue = "0";
        }
    }

    private ValueWithUnit MaxDoorWeight(string mlfb)
        => _productService.GetArticlePropertyValue(mlfb, "MaxDoorWeight");

    private ValueWithUnit MinDoorWeight(string mlfb)
        => _productService.GetArticlePropertyValue(mlfb, "MinDoorWeight");

    private void FilterByMotorType(string catalogMlfb, IProductDefinitionGraph accessoryTypeGraph, global::Cyravex.Business.ProductDefinition.Model.Structure.Group accessoriesGroup)
    {
        bool isBasicMotor = _productService.GetArticlePropertyValue(catalogMlfb, "BasicType").IsTruthy();
        bool isEc = _productService.GetArticlePropertyValue(catalogMlfb, "Ec").IsTruthy();

        // Either flag alone is enough to strip the advanced-only options.
        bool hide = isBasicMotor || isEc;

        if (hide)
        {
            RemoveAdvancedMotorsOnlyOptions(accessoryTypeGraph, accessoriesGroup);
        }
    }
    private void RemoveAdvancedMotorsOnlyOptions(IProductDefinitionGraph accessoryTypeGraph, global::Cyravex.Business.ProductDefinition.Model.Structure.Group accessoriesGroup)
    {
        // The Where clause is lazy and is evaluated while the loop below runs, checking each
        // option's name prefix.
        var advancedOnlyOptions = accessoryTypeGraph.GetOptionsFromGroup(accessoriesGroup).Where(IsAdvancedMotorsOnlyOption);

        foreach (var option in advancedOnlyOptions)
        {
            // Both the default and the current active and visible states are cleared, so the
            // option stays hidden whether or not the state is reset to defaults.
            option.DefaultActive = false;
            option.DefaultVisible = false;
            option.Active = false;
            option.Visible = false;
        }
    }

    /// <summary>
    /// Advanced-only options are recognised purely by a name prefix of MdgCable or Pulley.
    /// </summary>
    private static bool IsAdvancedMotorsOnlyOption(Option opt)
        => opt.Name.StartsWith("MdgCable") || opt.Name.StartsWith("Pulley");

    public bool HasAccessoriesType(string? catalogMlfb, Slot slot, ISolutionGraph solutionGraph) => true;

    /// <summary>
    /// The weight and motor-type filtering happens in FilterItems, so articles are returned here
    /// unchanged.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string? catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph) => accessoryMlfbs;
}

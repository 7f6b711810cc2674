/*
 * Finds the base article for an IPC type group and builds a conditioned action that orders it.
 * GetBaseArticle first matches an article's Text to the group name, then falls back to a prefix
 * match of each article's DefaultMlfb against the group's trunk MLFB.
 * CreateArticleOrderingConditionedAction adds a new conditioned action with an And operator and
 * one assign expression, which sets the article's Count to "1".
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc;

public static class IpcArticleHelper
{
    public static Model.Article.Article GetBaseArticle(IProductDefinitionGraph graph, Group ipcTypeGroup)
    {
        // An exact text match with the group name wins over the MLFB search below.
        var baseArticle = graph.GetArticles().FirstOrDefault(art => art.Text == ipcTypeGroup.Name);
        if (baseArticle != null)
        {
            return baseArticle;
        }

        // The fallback needs a trunk MLFB, because the article is chosen by prefix match against
        // it.
        var trunk = IpcHelper.GetTrunkMlfb(graph, ipcTypeGroup);
        if (string.IsNullOrEmpty(trunk))
        {
            throw new IpcException("No base article and trunk MLFB found for " + ipcTypeGroup.Name);
        }

        // Returns the first article whose DefaultMlfb starts with the trunk, or null if none does;
        // the null case does not throw.
        return graph.GetArticles().FirstOrDefault(art => art.DefaultMlfb.StartsWith(trunk, StringComparison.InvariantCulture));
    }

    public static void CreateArticleOrderingConditionedAction(IProductDefinitionGraph graph, Model.Article.Article article)
    {
        var createdConditionedAction =
            ProductDefinitionFactory.CreateConditionedAction("OrderIpcArticle");
        createdConditionedAction.Sorting = 999;
        createdConditionedAction.Description =
            "Automatically created Conditioned Action for ordering the IPC base article";
        createdConditionedAction.MappingMode = MappingMode.MappingSource;
        // The action is added to the graph first, and the logical operator and action expression
        // are then attached to it.
        graph.AddConditionedAction(createdConditionedAction);

        var logicalOperator = ProductDefinitionFactory.CreateLogicalOperator(LogicalOperators.And);
        graph.AddLogicalOperator(createdConditionedAction, logicalOperator);
        CreateActionOrderingArticle(graph, createdConditionedAction, article);
    }

    /// <summary>
    /// Builds an assign expression whose left operand is the article's Count property and whose
    /// right operand is the constant "1", so running the action orders one piece of the article.
    /// </summary>
    private static void CreateActionOrderingArticle(IProductDefinitionGraph graph, ConditionedAction createdConditionedAction, Model.Article.Article article)
    {
        //Article Action
        var articleAction =
            ProductDefinitionFactory.CreateActionExpression(ActionOperators.Assign);
        articleAction.Sorting = 1;

        var articleActionRightOperand =
            ProductDefinitionFactory.CreateOperand(OperandPositions.Right, "1", articleAction, 0);
        var articleActionLeftOperand =
            ProductDefinitionFactory.CreateOperand(OperandPositions.Left, article, nameof(Model.Article.Article.Count), articleAction, 0);
        graph.AddActionExpressions(createdConditionedAction, articleAction);
        graph.AddOperandsToExpression(articleActionLeftOperand, [articleActionRightOperand]);
    }
}

/*
 * Removes a list of articles from the solution graph and reports the objects that held them as
 * facts.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class RemoveArticlesCommand : BusinessCommand
{
    #region Constants

    private const string ArticlesRemove = "SGA.ArticlesRemove";

    #endregion

    #region Fields

    private IList<Article>? _articles;

    #endregion

    #region Properties

    /// <summary>
    /// Created empty on first access; callers fill it before execution.
    /// </summary>
    public IList<Article> Articles => _articles ??= new List<Article>();

    protected override string CommandActionContext => "Remove.Articles";

    #endregion

    #region Methods

    protected override void ActionAfterTransactionContextAction()
    {
    }

    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        // An empty list fails the parameter check.
        return Articles.Any();
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        var identifiables = new List<Identifiable>();
        foreach (var article in Articles)
        {
            // Each article contributes only its nearest kind of holder: a Device parent first,
            // else an ArticleContainer, else a Project; an article with none of them adds nothing.
            var parent = SolutionGraph.GetParent<Device>(article);
            if (null != parent)
            {
                identifiables.Add(parent);
                continue;
            }

            var container = SolutionGraph.GetParent<ArticleContainer>(article);
            if (null != container)
            {
                identifiables.Add(container);
                continue;
            }

            var project = SolutionGraph.GetParent<Project>(article);
            if (null != project)
            {
                identifiables.Add(project);
            }
        }

        // The holders are collected before the articles are removed.
        SolutionGraph.Remove(Articles);
        // Duplicates are dropped by Id, so three articles in one device yield a single fact.
        var facts = identifiables.DistinctBy(item => item.Id).Cast<IIdentifiable<string>>().ToArray();
        var transactionContext = new TransactionContext(ArticlesRemove);
        return new CommandResult { TransactionContext = transactionContext, Facts = facts };
    }

    #endregion
}

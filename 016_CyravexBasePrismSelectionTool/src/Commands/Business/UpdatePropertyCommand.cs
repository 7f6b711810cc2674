/*
 * Sets one named property to one value on each graph element in Identifiables and returns those
 * elements as the result's facts, tagged with the property change context. ExecuteInternal relies
 * on CheckExecuteParameter having rejected an empty PropertyName or null Identifiables. When the
 * property is "IsOrder", the parsed boolean is first copied to the articles under a device or
 * article container.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class UpdatePropertyCommand : BusinessCommand
{
    public const string Change = "SGA.PropertyChange";
    private const string UpdateProperty = "Update.Property";

    protected override string CommandActionContext => UpdateProperty;

    public IEnumerable<IIdentifiable<string>>? Identifiables { get; set; }
    public string? PropertyName { get; set; }
    public object? PropertyValue { get; set; }

    protected override void ActionAfterTransactionContextAction()
    {

    }

    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        if (string.IsNullOrEmpty(PropertyName))
        {
            // nameof(UpdateProperty) yields "UpdateProperty", so the message key is
            // "SolutionGraphCommands.UpdateProperty.PropertyName", not built from the constant's
            // value.
            throw new CommandException($"SolutionGraphCommands.{nameof(UpdateProperty)}.{nameof(PropertyName)}");
        }

        if (Identifiables == null)
        {
            throw new CommandException($"SolutionGraphCommands.{nameof(UpdateProperty)}.{nameof(Identifiables)}");
        }

        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        var changedIdentifiables = new List<IIdentifiable<string>>();
        // Items that are not GraphElement are skipped silently and do not appear in the facts.
        foreach (GraphElement element in Identifiables!.OfType<GraphElement>())
        {
            // The cascade to sub-articles runs before the element itself gets the value.
            if (PropertyName == "IsOrder")
            {
                UpdateIsOrderProperty(element);
            }

            element.SetProperty(PropertyName, PropertyValue, true);
            // The cast cannot fail, because each element came out of the IIdentifiable<string>
            // sequence.
            changedIdentifiables.Add((IIdentifiable<string>)element);
        }

        TransactionContext transactionContext = new(Change);
        return new CommandResult { TransactionContext = transactionContext, Facts = changedIdentifiables };
    }

    private void UpdateIsOrderProperty(GraphElement identifiable)
    {
        if (PropertyValue == null)
            return;

        if (!bool.TryParse(PropertyValue.ToString(), out bool isOrder))
            return;

        var subArticles = new List<Article>();
        // Casting through object lets "as" be used even where the types are not related at compile
        // time. Device wins over ArticleContainer, and any other element leaves the list empty.
        var device = (object)identifiable as Device;
        var articleContainer = (object)identifiable as ArticleContainer;
        if (device != null)
        {
            subArticles.AddRange(device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false));
        }
        else if (articleContainer != null)
        {
            subArticles.AddRange(ArticleContainerHelper.GetArticles<Article>(SolutionGraph, articleContainer, false));
        }

        foreach (var article in subArticles)
        {
            article.IsOrder = isOrder;
        }
    }

}

/*
 * Extends the article update with a required UserSelections text; CanExecuteInternal throws when
 * it is empty, instead of returning false. After the articles are updated, the text is stored on
 * Device under UserSelectionsKey.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class UpdateUserSelectionArticlesCommand : UpdateArticlesCommand
{
    public IEnumerable<Action>? Actions { get; set; }

    public string? UserSelections { get; set; }
    public string? UserSelectionsKey { get; set; }

    protected override bool CanExecuteInternal(object parameter)
    {
        if (string.IsNullOrEmpty(UserSelections))
        {
            throw new CommandException($"{nameof(UserSelections)} not set as command parameter");
        }

        return base.CanExecuteInternal(parameter);
    }

    protected override void OnArticlesUpdated()
    {
        Device![UserSelectionsKey!] = UserSelections;
        // Then each registered action runs once, in sequence order.
        if (Actions != null)
        {
            foreach (Action action in Actions)
            {
                action();
            }
        }
    }
}

/*
 * Supplies rule viewer messages and raises Updated so listeners know to call GetMessages again.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    using Business.SelectionTool.Model;

    public interface IMessageLoader
    {
        IEnumerable<MessageBase> GetMessages();

        event EventHandler Updated;
    }
}

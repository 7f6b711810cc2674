/*
 * Creates an article for a given Mlfb and adds it to a target device in the solution graph. The
 * article comes from SolutionProductHelper and gets the proposed quantity, the target's order flag
 * and each extra property. The command returns the target as its fact, together with a transaction
 * context named by the articles-create action constant.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateArticleCommand : BusinessCommand
    {
        public CreateArticleCommand()
        {
            // The dictionary is get-only, so callers add extra properties to this instance rather
            // than replacing it.
            Properties = new Dictionary<string, object>();
        }

        private const string CreateArticles = "SGA.ArticlesCreate";

        protected override string CommandActionContext
        {
            get { return CreateArticles; }
        }

        public string DeviceType { get; set; }

        public string Mlfb { get; set; }

        public IDictionary<string, object> Properties { get; }

        public int ProposedOrderQuantity { get; set; }

        public Device Target { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // Always reports executable; missing inputs only show up as exceptions from
            // CheckExecuteParameter.
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == Target)
                throw new CommandException("target not set as command property");

            if (string.IsNullOrEmpty(Mlfb))
                throw new CommandException("mlfb not set as command property");

            // A quantity of zero passes; only negative values are rejected. DeviceType is not
            // checked and may be null.
            if (ProposedOrderQuantity < 0)
                throw new CommandException("ProposedOrderQuantity is less than 0");

            return true;
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            var newArticle = SolutionProductHelper.CreateArticle(Mlfb, ProductService, DeviceType);
            newArticle.ProposedOrderQuantity = ProposedOrderQuantity;
            // The new article takes its order flag from the target device.
            newArticle.IsOrder = Target.IsOrder;

            foreach (var prop in Properties)
            {
                newArticle.SetProperty(prop.Key, prop.Value, true);
            }

            Target.Add(newArticle, SolutionGraph);
            // The target's last write time is updated after the article has been added to it.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Target);
            var transactionContext = new TransactionContext(CreateArticles);

            return new CommandResult { Facts = new[] { Target }, TransactionContext = transactionContext };
        }
    }
}

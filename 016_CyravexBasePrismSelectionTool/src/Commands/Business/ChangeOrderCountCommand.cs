namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
    using Cyravex.Business.SelectionTool.Messages;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Transaction;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Changes the count of ordered articles.
    /// </summary>
    /// <remarks>
    /// Create an override predecessor order delta, if none exists, or change value of existing order delta.
    /// If the override order delta count is zero, remove it and thus use the current count.
    /// </remarks>
    public class ChangeOrderCountCommand : BusinessCommand
    {
        /// <summary>
        /// Gets the changed order delta.
        /// </summary>
        public OrderDelta ChangedOrderDelta { get; private set; }

        /// <summary>
        /// Gets the action context to display.
        /// </summary>
        /// <value>
        /// The action context to display in transaction step.
        /// </value>
        protected override string CommandActionContext
        {
            get { return "Change order count of article number '" + Mlfb + "'"; }
        }

        /// <summary>
        /// Gets or sets the mechanical article number.
        /// </summary>
        /// <value>
        /// The mechanical article number to change.
        /// </value>
        public string Mlfb { get; set; }

        /// <summary>
        /// Gets or sets the new count of ordered articles.
        /// </summary>
        /// <value>
        /// The new count of articles.
        /// </value>
        public int NewOrderCount { get; set; }

        /// <summary>
        /// Gets or sets the parent <see cref="Identifiable"/>, which extends <see cref="ISolutionGraph"/> and contains the ArticleOrderDeltas.
        /// </summary>
        public Identifiable Parent { get; set; }

        /// <summary>
        /// Action which should be executed after transaction context action.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
        }

        /// <summary>
        /// Check if this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>
        ///   <c>true</c> if this instance can execute the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Changes the ordered count of articles through an OrderDelta.
        /// </summary>
        /// <param name="parent">The parent <see cref="Identifiable"/>, which extends <see cref="ISolutionGraph"/> and contains the ArticleOrderDeltas.</param>
        /// <param name="mlfb">The mlfb of the changed article.</param>
        /// <param name="delta">The delta with which the count of ordered hardware should be changed.</param>
        /// <returns>
        /// The command result.
        /// </returns>
        private CommandResult ChangeOrderDelta(Identifiable parent, string mlfb, int delta)
        {
            OrderDelta orderDelta = SolutionGraph.GetOrderDeltas(parent).FirstOrDefault(od => od.Mlfb == mlfb);

            if (null == orderDelta)
            {
                orderDelta = CreateOrderDelta(parent, mlfb);
                // A new delta starts from the factory value and receives the whole difference, so
                // it marks an order only if the difference is nonzero.
                orderDelta.Number += delta;
                orderDelta.IsOrder = orderDelta.Number != 0;
                ChangedOrderDelta = orderDelta;

                var orderDeltaCreated = new OrderDeltaCreatedMessage(this, orderDelta);
                var orderDeltaRemoved = new OrderDeltaRemovedMessage(this, orderDelta);
                // Created and removed messages are passed to the transaction so that creating the
                // delta can be undone and redone.
                var transactionContext = new TransactionContext(
                    "SGA.OrderDeltaCreate",
                    orderDeltaCreated,
                    orderDeltaRemoved);

                return new CommandResult
                {
                    Facts = new Identifiable[] { parent, orderDelta },
                    TransactionContext = transactionContext
                };
            }
            else
            {
                orderDelta.Number += delta;
                orderDelta.IsOrder = orderDelta.Number != 0;
                ChangedOrderDelta = orderDelta;

                // A delta that reaches zero is removed so the proposed quantity alone sets the
                // count again.
                if (0 == orderDelta.Number)
                {
                    SolutionGraph.Remove(orderDelta);
                    var articleContainer = parent as ArticleContainer;
                    if (null != articleContainer)
                    {
                        // Removing the delta can leave an article in the container with no delta,
                        // which is removed here as well.
                        RemoveEmptyArticles(articleContainer);
                    }
                }
                var transactionContext = new TransactionContext("SGA.OrderDeltaCreate");

                return new CommandResult
                {
                    Facts = new Identifiable[] { parent, orderDelta },
                    TransactionContext = transactionContext
                };
            }
        }

        /// <summary>
        /// Checks the execute parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        /// <exception cref="Cyravex.Base.Prism.SelectionTool.Commands.Exceptions.CommandException"></exception>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (string.IsNullOrEmpty(Mlfb))
            {
                throw new CommandException("Mlfb not set as command parameter");
            }

            // Returning false skips execution when the requested count already equals the current
            // one, so no empty transaction is recorded.
            return GetCurrentOrderCount() != NewOrderCount;
        }

        private OrderDelta CreateOrderDelta(Identifiable parent, string mlfb)
        {
            var orderDelta = SolutionFactory.CreateOrderDelta(mlfb);
            if (parent is ArticleContainer)
            {
                var articleContainer = parent as ArticleContainer;

                // The container needs an article entry for the number before a delta can refer to
                // it; one is created with no proposed quantity.
                Article singleArticle = ArticleContainerHelper.GetArticles<Article>(SolutionGraph, articleContainer, false).FirstOrDefault(article => article.Mlfb == mlfb);
                if (null == singleArticle)
                {
                    singleArticle = SolutionFactory.CreateArticle(mlfb);
                    singleArticle.IsOrder = articleContainer.IsOrder;
                    singleArticle.ProposedOrderQuantity = 0;

                    // Numbers not known as articles are still accepted but flagged as unknown.
                    bool isNewArticle = ProductService.IdIsArticle(mlfb);
                    if (!isNewArticle)
                    {
                        singleArticle.SetProperty("UnknownArticle", true, true);
                    }

                    ArticleContainerHelper.AddArticles(SolutionGraph, articleContainer, new Article[] { singleArticle }, true);
                }

                OrderDeltaHelper.AddTo(SolutionGraph, orderDelta, articleContainer);
            }
            else
            {
                // Any parent that is not a container is treated as a device; for other types the
                // cast yields null.
                OrderDeltaHelper.AddTo(SolutionGraph, orderDelta, parent as Device);
            }

            return orderDelta;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            string mlfb = Mlfb;
            Identifiable parent = GetParent();
            // The stored delta is relative: a current count of 3 and a new count of 5 give a delta
            // of +2.
            int delta = NewOrderCount - GetCurrentOrderCount();
            // Devices and article containers hold their own order deltas; any other parent, such
            // as the solution, routes the change into the shared OrderCountChanges container.
            if (parent is Device || parent is ArticleContainer)
            {
                return ChangeOrderDelta(parent, mlfb, delta);
            }
            else
            {
                ArticleContainer articleContainer = GetArticleContainer("OrderCountChanges");
                return ChangeOrderDelta(articleContainer, mlfb, delta);
            }
        }

        /// <summary>
        /// Gets the article container.
        /// </summary>
        /// <param name="containerType">Type of the container.</param>
        /// <returns></returns>
        private ArticleContainer GetArticleContainer(string containerType)
        {
            var articleContainer = SolutionGraph.GetArticleContainer(containerType);

            // A container that is found but no longer in the graph is treated as missing and
            // replaced by a new one.
            if (null != articleContainer && SolutionGraph.ExistsIdentifiable(articleContainer))
            {
                return articleContainer;
            }

            articleContainer = SolutionFactory.CreateArticleContainer(containerType);
            SolutionGraph.GetSolution().Add(articleContainer, SolutionGraph);
            return articleContainer;
        }

        /// <summary>
        /// Gets the current count of ordered articles.
        /// </summary>
        /// <returns></returns>
        private int GetCurrentOrderCount()
        {
            string mlfb = Mlfb;
            var parent = GetParent();

            // Order deltas are excluded here because they are counted separately with both their
            // manual and automatic parts.
            IEnumerable<Article> articles = SolutionGraph.GetChildren<Article>(parent, false)
                .Where(a => a.Mlfb == mlfb && a.IsOrder && !(a is OrderDelta));

            int currentOrderDeltaCount = GetOrderDeltaCount(parent, mlfb);
            int proposedCount = articles.Sum(a => a.ProposedOrderQuantity);

            // Example: proposed quantities of 2 and 1 plus a delta of Number 1 and NumberAuto 0
            // give a current count of 4.
            return currentOrderDeltaCount + proposedCount;
        }

        /// <summary>
        /// Gets the order delta count.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns></returns>
        private int GetOrderDeltaCount(Identifiable parent, string mlfb)
        {
            return SolutionGraph.GetOrderDeltas(parent)
                .Where(od => od.Mlfb == mlfb)
                .Select(od => od.Number + od.NumberAuto)
                .DefaultIfEmpty(0)
                .Sum();
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <returns></returns>
        private Identifiable GetParent()
        {
            // Without an explicit parent the whole solution is used, both for counting and as the
            // target of the change.
            if (null != Parent)
            {
                return Parent;
            }

            return SolutionGraph.GetSolution();
        }

        /// <summary>
        /// Removes the empty articles.
        /// </summary>
        /// <param name="articleContainer">The container, in which the individual article and the OrderDelta objects are to be cleaned up.</param>
        private void RemoveEmptyArticles(ArticleContainer articleContainer)
        {
            ArgumentNullException.ThrowIfNull(articleContainer);
            // Cleanup applies only to the OrderCountChanges container; articles in other
            // containers are kept even without a delta.
            if (articleContainer.ContainerType != "OrderCountChanges")
            {
                return;
            }

            List<Article> articles = ArticleContainerHelper.GetArticles<Article>(SolutionGraph, articleContainer, false).ToList();
            List<OrderDelta> orderDeltas = ArticleContainerHelper.GetOrderDeltas(SolutionGraph, articleContainer).ToList();

            foreach (Article article in articles)
            {
                // An article is kept while any delta for its number remains in the container.
                OrderDelta orderDelta = orderDeltas.FirstOrDefault(delta => delta.Mlfb == article.Mlfb);
                if (null == orderDelta)
                {
                    SolutionGraph.Remove(article);
                }
            }
        }
    }
}

/*
 * Adds one new article, built from Mlfb, to the article container of type ContainerType. The
 * container is taken from the solution graph, or created through SolutionFactory when the graph
 * has none of that type. The article copies the container's IsOrder flag, takes the optional
 * proposed order quantity and receives every entry of Properties. When OrderDelta is set, the
 * order delta for the same Mlfb in that container is reused or created, its Number is shifted by
 * OrderDelta, and it gets the same properties. ExecuteInternal stores the article in
 * _createdArticle, and ActionAfterTransactionContextAction publishes it in a
 * CreateArticleToArticleContainerMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Transaction;
using JetBrains.Annotations;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateArticleToArticleContainerCommand : BusinessCommand
    {
        /// <summary>
        /// Transaction name given to the TransactionContext built at the end of ExecuteInternal.
        /// </summary>
        private const string AccessoryCreate = "SGA.AccessoryCreate";

        public CreateArticleToArticleContainerCommand()
        {
            // Properties has no setter, so callers fill this dictionary instead of replacing it.
            // An empty dictionary means no SetProperty calls on the article or the order delta.
            Properties = new Dictionary<string, object>();
        }

        protected override string CommandActionContext
        {
            get { return "create article to article container"; }
        }

        [CanBeNull]
        public string ContainerType { get; set; }

        [CanBeNull]
        public string Mlfb { get; set; }

        /// <summary>
        /// Signed amount added to the order delta's Number. Null skips order delta handling
        /// entirely. Example: an existing delta with Number 3 and an OrderDelta of -1 ends with
        /// Number 2.
        /// </summary>
        public int? OrderDelta { get; set; }

        [NotNull]
        public Dictionary<string, object> Properties { get; }

        public int? ProposedOrderQuantity { get; set; }

        /// <summary>
        /// Written by ExecuteInternal and read by ActionAfterTransactionContextAction, which
        /// publishes it.
        /// </summary>
        [CanBeNull]
        private Article _createdArticle;


        protected override void ActionAfterTransactionContextAction()
        {
            Messenger.Publish(new CreateArticleToArticleContainerMessage(this, _createdArticle));
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // Only Mlfb is checked here. A null ContainerType surfaces later as the
            // ArgumentNullException thrown in GetArticleContainer.
            if (String.IsNullOrEmpty(Mlfb))
                throw new CommandException("Mlfb not set as CommandParameter");

            return true;
        }

        [NotNull]
        protected override CommandResult ExecuteInternal(object parameter)
        {
            ArticleContainer articleContainer = GetArticleContainer(ContainerType);

            _createdArticle = SolutionFactory.CreateArticle(Mlfb);
            // The article takes its order flag from the container it is placed in.
            _createdArticle.IsOrder = articleContainer.IsOrder;
            ArticleContainerHelper.AddArticles(SolutionGraph, articleContainer, new[] { _createdArticle }, true);

            if (ProposedOrderQuantity != null)
            {
                _createdArticle.ProposedOrderQuantity = ProposedOrderQuantity.Value;
            }

            if (OrderDelta != null)
            {
                OrderDelta orderDelta = GetOrderDelta(articleContainer);
                // Adding rather than assigning means repeated executions for the same Mlfb
                // accumulate on one delta, because GetOrderDelta returns an existing match before
                // creating a new one.
                orderDelta.Number += OrderDelta.Value;
                orderDelta.IsOrder = articleContainer.IsOrder;

                foreach (var prop in Properties)
                    orderDelta.SetProperty(prop.Key, prop.Value);
            }            
            
            // The same key/value pairs are applied to the article whether or not an order delta
            // was touched.
            foreach (var prop in Properties)
                _createdArticle.SetProperty(prop.Key, prop.Value);
            
            var message = new CreateArticleToArticleContainerMessage(this, _createdArticle);
            // The same message instance serves as both the do message and the undo message.
            var transactionContext = new TransactionContext(AccessoryCreate, message, message);
            return new CommandResult
            {
                TransactionContext = transactionContext,
            };
        }

        [NotNull]
        private ArticleContainer GetArticleContainer([NotNull] string containerType)
        {
            if (containerType == null) throw new ArgumentNullException(nameof(containerType));
            // The ?? falls back to a newly created container when the graph has no container of
            // this type.
            return SolutionGraph.GetArticleContainer(containerType) ?? SolutionFactory.CreateArticleContainer(containerType);
        }

        
        private OrderDelta GetOrderDelta([NotNull] ArticleContainer articleContainer)
        {
            // Takes the first delta attached to the container whose Mlfb equals this command's
            // Mlfb by ordinal string comparison.
            OrderDelta existingDelta = SolutionGraph.GetOrderDeltas(articleContainer).FirstOrDefault(a=>a.Mlfb == Mlfb ); //Mlfb can never be null, because a check at beginning of command 
            if (existingDelta != null)
                return existingDelta;
            var orderDelta = SolutionFactory.CreateOrderDelta(Mlfb);
            // The new delta is attached to the container, so a later execution with the same Mlfb
            // finds it at the lookup above.
            OrderDeltaHelper.AddTo(SolutionGraph, orderDelta, articleContainer);
            return orderDelta;
        }
    }
    
}

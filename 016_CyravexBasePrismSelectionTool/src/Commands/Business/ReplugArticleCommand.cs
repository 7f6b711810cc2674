using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Changes the position of an article
    /// </summary>
    public class ReplugArticleCommand : BusinessCommand
    {
        /// <summary>
        /// The ActionContext for ArticlePlug. Is used to inform some controls about a change in the position of an article.
        /// </summary>
        private const string ArticlePlug = "SGA.ArticlePlug";


        /// <summary>
        /// Gets or sets the Article that should be replugged
        /// </summary>
        public Article Article { get; set; }


        /// <summary>
        /// Context of the command. Used for better logging when executing many transaction processes.
        /// </summary>
        protected override string CommandActionContext => "Replug.Identifiable";


        /// <summary>
        /// Gets or sets the target position of the Article
        /// </summary>
        public IIdentifiable<string> Target { get; set; }


        /// <summary>
        /// Defines an action that should be executed after finishing calling TransactionContextActionsAfterTransaction.
        /// </summary>
        protected override void ActionAfterTransactionContextAction() { }


        /// <summary>
        /// Can be overridden by derived classes to define the condition on which this BaseCommand can be executed.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Checks if the parameter, delivered by <see cref="M:System.Windows.Input.ICommand.Execute(System.Object)"/> is the right one to execute this command.
        /// </summary>
        /// <returns>
        /// A bool value; true if useable, false if not
        /// </returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == Article)
            {
                throw new CommandException("Article is null");
            }

            if (Target == null)
            {
                throw new CommandException("Target is null");
            }

            // Pseudo articles are never replugged; the command reports as not executable instead
            // of throwing.
            if (ProductService.IsMemberOfArticleGroup(Article.Mlfb, "PseudoArticle"))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Should be overridden by derived classes to execute business logic related stuff.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            Replug(Target, Article);
            var device = SolutionGraph.GetDevice(Article);
            // The device is looked up after plugging, so the write time goes to the device that
            // holds the article at its new position.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, device);
            var transactionContext = new TransactionContext(ArticlePlug);

            return new CommandResult { TransactionContext = transactionContext, Facts = new[] { device } };
        }


        private void RemovePluggedAccessories()
        {
            // Only accessories whose incoming slot plug points at the accessory itself are
            // removed; others stay attached.
            var accessories = Article.GetAccessories(SolutionGraph).ToList();
            foreach (var accessory in accessories)
            {
                var plug = accessory.GetSlotIncoming(SolutionGraph);
                if (null != plug && plug.Target as Accessory == accessory)
                {
                    SolutionGraph.Remove(accessory);
                }
            }
        }

        private void Replug(IIdentifiable<string> target, Article article)
        {
            RemovePluggedAccessories();
            // The article is unplugged before the switch, so when the default case throws it is
            // already detached.
            SolutionGraph.UnPlug(Article);

            switch (target)
            {
                case Device target1 when target1 is Device:
                    SolutionGraph.Plug(target1, article);
                    break;
                // A module is a valid target only for an accessory; any other article falls
                // through to the default case.
                case Module target1 when target1 is Module && article is Accessory:
                    SolutionGraph.Plug(target1, article as Accessory);
                    break;
                // Plugging into a slot first removes whatever the slot currently holds, so a slot
                // keeps a single article.
                case Slot:
                    {
                        var slot = target as Slot;
                        var content = slot.GetArticlesAll(SolutionGraph);
                        SolutionGraph.Remove(content);
                        SolutionGraph.Plug(slot, article);
                        break;
                    }
                default:
                    throw new CommandException("no valid plug method for target");
            }
        }
    }
}

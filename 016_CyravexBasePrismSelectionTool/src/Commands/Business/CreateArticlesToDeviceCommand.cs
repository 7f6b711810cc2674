/*
 * Creates articles on Device from the Articles list. Each ArticleMetaInfo yields Multiplier copies
 * of its Mlfb, and each copy carries one accessory per entry in its Accessories list. Every
 * article and accessory inherits the device's IsOrder flag and gets network interfaces and ports
 * through SolutionProductHelper. CheckExecuteParameter rejects a missing device, an empty list or
 * any invalid entry. ExecuteInternal then gathers all created articles into one
 * ArticleCreatedMessage and reports the device as the command's fact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Transaction;
using JetBrains.Annotations;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateArticlesToDeviceCommand : BusinessCommand
    {
        private const string ModuleCreate = "SGA.ArticlesCreate";
        /// <summary>
        /// Created lazily by the Articles getter, so callers can always add entries to a non-null
        /// list.
        /// </summary>
        private IList<ArticleMetaInfo> _articleMetaInfos;

        [NotNull, ItemNotNull]
        public IList<ArticleMetaInfo> Articles
        {
            get { return _articleMetaInfos ?? (_articleMetaInfos = new List<ArticleMetaInfo>()); }
        }

        protected override string CommandActionContext
        {
            get { return "CreateButton.ArticlesToDevice"; }
        }

        [CanBeNull]
        public Device Device { get; set; }

        protected override void ActionAfterTransactionContextAction() { }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == Device)
                throw new CommandException("Device not set as command property");
            // Every entry must have a Multiplier of at least 1, a non-empty Mlfb, and non-null
            // Properties and Accessories. A single bad entry rejects the whole command.
            if (!Articles.Any() || Articles.Any(a => a.Multiplier < 1 || string.IsNullOrEmpty(a.Mlfb) || a.Properties == null || a.Accessories == null))
                throw new CommandException("Articles not set as command property");
            return true;
        }

        [NotNull, ItemNotNull]
        private IEnumerable<Article> CreateArticlesToDevice([NotNull] ArticleMetaInfo metaInfo)
        {
            List<Article> createdArticles = new List<Article>();
            // Example: Multiplier 3 with two accessory Mlfbs creates 3 articles, each with its own
            // 2 accessories, so 6 accessories in total.
            for (int i = 0; i < metaInfo.Multiplier; i++)
            {
                Article article = SolutionProductHelper.CreateArticle(metaInfo.Mlfb, ProductService, Device.DeviceTypeId);
                // The article is attached to the device before its order flag and ports are set.
                Device.Add(article, SolutionGraph);
                article.IsOrder = Device.IsOrder;

                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);

                foreach (string accessoryMlfb in metaInfo.Accessories)
                {
                    Accessory accessory = SolutionFactory.CreateAccessory(accessoryMlfb);
                    // Each accessory hangs under its article, not directly under the device.
                    article.Add(accessory, SolutionGraph);
                    accessory.IsOrder = Device.IsOrder;
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ProductService);
                }
                createdArticles.Add(article);
            }
            // Runs once per meta info entry, after all of that entry's copies are created.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Device);
            return createdArticles;
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // SelectMany flattens the per-entry lists into one list in Articles order, and ToList
            // fixes it before it goes into the messages.
            List<Article> addedArticles = Articles.SelectMany(CreateArticlesToDevice).ToList();
            
            ArticleCreatedMessage articleCreatedMessage = new ArticleCreatedMessage(this, addedArticles);
            // The undo message is a second ArticleCreatedMessage over the same list of articles.
            ArticleCreatedMessage articleUndoMessage = new ArticleCreatedMessage(this, addedArticles);
            TransactionContext transactionContext = new TransactionContext(ModuleCreate, articleCreatedMessage, articleUndoMessage);
            return new CommandResult
            {
                TransactionContext = transactionContext,
                Facts = new []{ Device }
            };
        }
    }
}

/*
 * Assembles an S7 device in three ordered passes through one S7Builder. First the device is
 * created from the definition's type and first Mlfb. Then each child of the first definition adds
 * plugged articles with their accessories, and every later definition adds unplugged accessories.
 * CreatedDevice is read from the builder at the end.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators
{
    internal class BundleCreatorS7 : BundleCreatorBase
    {
        public BundleCreatorS7(BundleDevice deviceDefinition, IResolver resolver) : base(deviceDefinition, resolver)
        {
        }

        public override IDevice Create(IGraph graph, IGroup targetGroup)
        {
            var deviceCreator = new S7Builder(Resolver, CultureProvider);
            var deviceMlfb = DeviceDefinition.ArticleDefinitions.First().Mlfb;

            deviceCreator.CreateDevice(graph, targetGroup, DeviceDefinition.DeviceType, deviceMlfb);

            foreach (var deviceDef in DeviceDefinition.ArticleDefinitions.First().Children)
            {
                CreateArticles(deviceDef, deviceCreator);
            }

            // A Count of 3 adds the same unplugged Mlfb three times; a Count of zero or less adds
            // none.
            foreach (var unpluggedDef in DeviceDefinition.ArticleDefinitions.Skip(1))
            {
                for (var unpluggedCount = 0; unpluggedCount < unpluggedDef.Count; unpluggedCount++)
                {
                    deviceCreator.AddUnpluggedAccessory(unpluggedDef.Mlfb);
                }
            }

            return deviceCreator.CreatedDevice;
        }

        /// <summary>
        /// Creates all n articles in the article list along with their accessories.
        /// </summary>
        private void CreateArticles(ArticleList articleList, S7Builder builder)
        {
            // Children are listed once so that each article copy reuses them; for example, Count 2
            // with one accessory of Count 3 gives 2 articles and 6 AddAccessory calls.
            var children = articleList.Children?.ToList() ?? new List<ArticleList>();

            for (var articleCount = 0; articleCount < articleList.Count; articleCount++)
            {
                var article = builder.AddArticle(articleList.Mlfb);

                foreach (var accessory in children)
                {
                    for (var accessoryCount = 0; accessoryCount < accessory.Count; accessoryCount++)
                    {
                        builder.AddAccessory(article, accessory.Mlfb);
                    }
                }
            }
        }
    }
}

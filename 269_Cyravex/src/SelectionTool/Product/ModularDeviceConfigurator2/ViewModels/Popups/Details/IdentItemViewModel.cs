/*
 * Wraps one connection whose source is a reader device. It resolves, once and at construction, the
 * Mlfb of that device's first unplugged, order-only article in the Reader or MobileCodeReader
 * group.
 */
using System;
using System.Linq;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details
{
    public class IdentItemViewModel : ViewModelBase
    {
        public IdentItemViewModel(Connection connection)
        {
            ReaderConnection = connection;
            // The as-cast gives null when the connection source is not a Device.
            ReaderDevice = connection.Source as Device;
            InitializeReaderArticle();
        }

        public Connection ReaderConnection { get; set; }
        public Device ReaderDevice { get; set; }
        /// <summary>
        /// Null when the device has no article in either reader group.
        /// </summary>
        public String ReaderMlfb => this._readerArticle?.Mlfb;

        private Article _readerArticle;

        private void InitializeReaderArticle()
        {
            var articles = this.ReaderDevice.GetArticlesUnpluggedWithOrderOnly<Article>(ServiceHelper.SolutionGraph);
            this._readerArticle = articles.FirstOrDefault(article =>ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Reader") 
                                                                     || ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "MobileCodeReader"));
        }
    }
}

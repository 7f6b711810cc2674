/*
 * Supplies the frequency converter's product articles view model by reusing the shared base class
 * unchanged.
 */
using System;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    public class ProductArticlesViewModel : BaseProductArticlesViewModel
    {
        /// <summary>
        /// Both arguments pass straight to the base constructor without any added handling.
        /// </summary>
        public ProductArticlesViewModel(BaseProductArticlesController controller, IDownloadableDatasheet downloadableDatasheetLink)
            : base(controller, downloadableDatasheetLink)
        {
        }
    }
}

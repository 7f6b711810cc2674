/*
 * Motor module product-articles view model that adds no members of its own, so all behaviour comes
 * from BaseProductArticlesViewModel.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleProductArticlesViewModel : BaseProductArticlesViewModel
    {
        /// <summary>
        /// Both arguments go to the base constructor unchanged and are not checked here.
        /// </summary>
        public MotorModuleProductArticlesViewModel(BaseProductArticlesController controller, IDownloadableDatasheet downloadableDatasheetLink)
            : base(controller, downloadableDatasheetLink)
        {

        }
    }
}

/*
 * Builds the line-module properties page from the first line module on the DC link: equipment
 * info, product articles and sum state view models, each with its own controller. Initialize and
 * Deinitialize forward to all three children in the same order.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using System.Linq;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModulePropertiesViewModel : BasePropertiesViewModel
    {
        public EquipmentInfoViewModel EquipmentInfoViewModel { get; }

        public LineModulePropertiesViewModel(IChangeObserver changeObserver, IDCLink dcLink, ISizerNavigator sizerNavigator, ISizerDesktopGlobalization globalization, IDownloadableDatasheet downloadableDatasheetLink)
            : base(dcLink, sizerNavigator, globalization, SizerModule.LineModuleProperties)
        {
            // FirstOrDefault yields null when the DC link has no line modules, and that null is
            // passed on to the equipment info and product articles parts.
            var lineModule = dcLink.GetLineModules().FirstOrDefault();

            EquipmentInfoViewModel = new EquipmentInfoViewModel(lineModule, changeObserver);

            var productArticlesController = new LineModuleProductArticlesController(changeObserver, dcLink, lineModule);
            ProductArticlesViewModel = new LineModuleProductArticlesViewModel(productArticlesController, downloadableDatasheetLink);

            var lineModuleSumStateController = new LineModuleSumStateController(changeObserver, dcLink);
            // Uses the Globalization property inherited from the base class rather than the
            // constructor parameter directly.
            SumStateViewModel = new LineModuleSumStateViewModel(lineModuleSumStateController, Globalization);
        }

        public override void Initialize()
        {
            SumStateViewModel.Initialize();
            EquipmentInfoViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
        }

        public override void Deinitialize()
        {
            SumStateViewModel.Deinitialize();
            EquipmentInfoViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
        }
    }
}

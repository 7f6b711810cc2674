/*
 * Safety variant of the CPU assistant master view model. It hands its module name to the shared
 * base and shows itself only for devices on which failsafe is active.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.CpuAssistant.Safety.ViewModels
{
    internal class MasterViewModel : MasterViewModelBase
    {
        /// <summary>
        /// Const so that CpuAssistantModule can switch on it. It must match the name that module
        /// registers for navigation.
        /// </summary>
        internal const string ApplicationModuleName = "SafetyCpuAssistant";

        public MasterViewModel(ICpuAssistantCore core, IDialogService dialogService, ITextProvider<string> textProvider,
            
            ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
            : base(core, ApplicationModuleName, dialogService, textProvider, commercialService, technicalCompareService)
        {
        }

        /// <summary>
        /// Any item that is not a Device, null included, hides the module. For a Device, visibility
        /// follows IsFailsafeActive on a new helper.
        /// </summary>
        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            if (selectedBusinessItem is not Device selectedDevice)
            {
                return false;
            }

            var helper = new CpuAssistantHelper();
            return helper.IsFailsafeActive(selectedDevice);
        }
    }
}

/*
 * Base for ImportViewModel and ExportViewModel, holding the meta info and service wrapper they
 * share. It also defines the module name that the import passes to its configurator.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels
{
    public class MasterViewModel : BasePopupViewModel
    {
        public const string ApplicationModuleName = "TiaPortalOpenness";

        protected MasterViewModel(TiaPortalOpennessMetaInfo metaInfo, ServiceWrapper serviceWrapper)
        {
            MetaInfo = metaInfo;
            ServiceWrapper = serviceWrapper;
        }

        protected TiaPortalOpennessMetaInfo MetaInfo { get; }
        protected ServiceWrapper ServiceWrapper { get; }
    }
}

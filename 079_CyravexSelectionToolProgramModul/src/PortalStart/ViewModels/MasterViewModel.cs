/*
 * Hosts the start portal module and holds its promotion carousel area and its recent-projects
 * area. Refresh creates each area on its first call and passes both the injected popup service. It
 * then refreshes both areas, promotion first.
 */
using Cyravex.Base.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels
{
    public class MasterViewModel : ModuleViewModelBase
    {
        public const string ApplikationModuleName = "PortalStartModule";
        
        private readonly IPopupService _popupService;
        private MyProjectsViewModel _myProjectsArea;
        private PromotionViewModel _promotionArea;

        public MasterViewModel(IPopupService popupService)
            : base(ApplikationModuleName)
        {
            _popupService = popupService;
        }

        public MyProjectsViewModel MyProjectsArea
        {
            get => _myProjectsArea;
            set
            {
                _myProjectsArea = value;
                RaisePropertyChanged(nameof(MyProjectsArea));
            }
        }

        public PromotionViewModel PromotionArea
        {
            get => _promotionArea;
            set
            {
                _promotionArea = value;
                RaisePropertyChanged(nameof(PromotionArea));
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // ??= keeps the same area instances across refreshes, so bindings to PromotionArea and
            // MyProjectsArea keep their objects and only the contents reload.
            PromotionArea ??= new PromotionViewModel(_popupService);
            PromotionArea.Refresh();
            MyProjectsArea ??= new MyProjectsViewModel(_popupService);
            MyProjectsArea.Refresh();
        }
    }
}

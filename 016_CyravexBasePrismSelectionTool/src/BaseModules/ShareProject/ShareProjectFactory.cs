/*
 * Creates the share-project presenter, returning a MasterViewModel built from the given meta infos
 * and popup service, so callers see only IShareProjectPresenter.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;

public static class ShareProjectFactory {
    public static IShareProjectPresenter GetShareProjectPresenter(ShareProjectMetaInfos shareProjectMetaInfos, IPopupService popupService) {
        return new MasterViewModel(shareProjectMetaInfos, popupService);
    }
}

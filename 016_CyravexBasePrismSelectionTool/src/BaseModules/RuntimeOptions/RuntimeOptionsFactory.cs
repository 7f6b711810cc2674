/*
 * Creates the runtime-option presenter. It builds a MasterViewModel from the given meta infos and
 * four services, and callers only see it through its presenter interface.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions
{
    public static class RuntimeOptionsFactory
    {
        public static IRuntimeOptionPresenter GetPresenter(RuntimeOptionMetaInfos metaInfos,
            IDialogService dialogService, IPopupService popupService, 
            IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService)
        {
            // Only the meta infos are checked here; the services are passed on to the view model
            // unchecked, null included.
            ArgumentNullException.ThrowIfNull(metaInfos, nameof(metaInfos));
            return new MasterViewModel(metaInfos, dialogService, popupService, accessoryTypeService, configurationWizardService);
        }
    }
}

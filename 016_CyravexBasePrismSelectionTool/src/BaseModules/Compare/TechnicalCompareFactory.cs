/*
 * Picks the view model for the technical comparison area. Article comparison is chosen when the
 * flag is set, and device type comparison otherwise. Both get the same additional infos, selection
 * callback and dialog service.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare
{
    public static class TechnicalCompareFactory
    {
        public static ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos, Action<string> itemSelectedAction, IDialogService dialogService)
        {
            if (shouldArticleCompare)
            {
                return new ArticlesCompareViewModel(additionalInfos, itemSelectedAction, dialogService);
            }

            // A false flag falls through to the device type comparison.
            return new DeviceTypesCompareViewModel(additionalInfos, itemSelectedAction, dialogService);
        }
    }
}

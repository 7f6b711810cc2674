/*
 * Creates overview view models: a master, and result items for a folder, for a custom entry with
 * an icon and a count, or for an article with a count. Folder items take no count.
 */
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Overview
{
    internal interface IViewModelFactory
    {
        MasterViewModelBase Master();
        ResultItemViewModel Folder(string textId);
        ResultItemViewModel Custom(string textId, IconResource icon, int count);
        ResultItemViewModel Article(string articleMlfb, int count);
    }
}

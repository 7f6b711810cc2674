/*
 * Lists four kinds of overview result item: folder, device, article and custom.
 */
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview
{
    internal enum ResultItemType
    {
        Folder,
        Device,
        Article,
        Custom
    }
}

/*
 * Describes one node of an overview tree: child nodes of the same type, a count, an icon, an mlfb,
 * a name, and flags for showing commands and the count.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels
{
    internal interface IOverviewItemViewModel
    {
        ObservableCollection<IOverviewItemViewModel> Children { get; }
        int Count { get; }
        IconResource Icon { get; }
        string Mlfb { get; }
        string Name { get; }
        bool ShowCommands { get; }
        bool ShowCount { get; }
    }
}

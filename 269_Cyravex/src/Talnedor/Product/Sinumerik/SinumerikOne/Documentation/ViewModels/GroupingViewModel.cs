// One entry of the documentation grouping choice (missing from the first commit); a null grouping stands for "all".
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels;

internal class GroupingViewModel : ViewModelBase
{
    public GroupingViewModel(DocumentationGrouping grouping)
    {
        Grouping = grouping;
    }

    public DocumentationGrouping Grouping { get; }

    /// <summary>
    /// The grouping's title; the "all" entry shows the program text "Sinumerik.Grouping.All".
    /// </summary>
    public string Title => Grouping?.Title ?? new ProgramText("Sinumerik.Grouping.All").Text;
}

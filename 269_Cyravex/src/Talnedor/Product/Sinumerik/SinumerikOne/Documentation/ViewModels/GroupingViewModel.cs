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
    public string Text => Grouping?.Title ?? new ProgramText("Sinumerik.Grouping.All").Text;

    /// <summary>
    /// Entries are equal when their groupings have the same title, so the 828D list shows a title that several
    /// applications share once (Distinct).
    /// </summary>
    public override bool Equals(object obj) => obj is GroupingViewModel other && other.Grouping?.Title == Grouping?.Title;

    public override int GetHashCode() => Grouping?.Title?.GetHashCode() ?? 0;
}

// One entry of the software grouping choice (missing from the first commit); a null grouping stands for "all".
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.ViewModels;

internal class SoftwareGroupingViewModel : ViewModelBase
{
    public SoftwareGroupingViewModel(SoftwareGrouping grouping)
    {
        Grouping = grouping;
    }

    public SoftwareGrouping Grouping { get; }

    /// <summary>
    /// The grouping's title; the "all" entry shows the program text "Sinumerik.Grouping.All".
    /// </summary>
    public string Text => Grouping?.Title ?? new ProgramText("Sinumerik.Grouping.All").Text;
}

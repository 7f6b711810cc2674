// Missing piece of the safety-evaluation plug-in (written from the CCF factor and CCF points options and the DC estimation dialog beside it):
// the scoring of measures against common cause failure that both CCF estimation dialogs show.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf;

/// <summary>
/// The measures against common cause failure with their scores (separation 15, diversity 20, design against
/// overload 15, well-tried components 5, failure analysis 5, competence 5, EMC 25, other environmental influences 10;
/// 100 in all). The user checks the measures taken; OK gives their sum as <see cref="Result"/>.
/// </summary>
internal abstract class CcfEstimationDialogViewModelBase : DialogViewModelBase
{
    private static readonly int[] Scores = [15, 20, 15, 5, 5, 5, 25, 10];

    protected CcfEstimationDialogViewModelBase(string dialogTextId, IPluginPopupService popupService, IEnumerable<string> selectedOptions)
        : base(popupService)
    {
        Title = new ProgramText(dialogTextId + ".Title");
        Options = Scores.Select((score, i) => new OptionViewModel($"{dialogTextId}.Option{i + 1}", score)).ToList();
        var selected = selectedOptions.ToList();
        foreach (var option in Options)
        {
            option.IsChecked = selected.Contains(option.TextId);
        }

        OkCommand = new DelegateCommand(Ok);
    }

    public ProgramText Title { get; }

    public IReadOnlyList<OptionViewModel> Options { get; }

    public ICommand OkCommand { get; }

    /// <summary>
    /// The score of the checked measures; null until the dialog ends with OK.
    /// </summary>
    public int? Result { get; private set; }

    protected int Points => Options.Where(o => o.IsChecked).Sum(o => o.MinValue);

    protected List<string> SelectedOptions => Options.Where(o => o.IsChecked).Select(o => o.TextId).ToList();

    private void Ok()
    {
        Result = Points;
        Close();
    }
}

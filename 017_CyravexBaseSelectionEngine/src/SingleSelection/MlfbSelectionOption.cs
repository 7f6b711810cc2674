// MlfbSelectionOption: a drop-down of order numbers with the chosen one (missing from the first commit; the accessory
// selection fills and narrows it).
using System.Collections.ObjectModel;
using Cyravex.Base.SelectionEngine;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;

public class MlfbSelectionOption : DisplayOption, IPersistableOption
{
    private string _selectedMlfb;

    public MlfbSelectionOption(ITstServiceWrapper tstServiceWrapper, params string[] mlfbs)
        : this(tstServiceWrapper, (IEnumerable<string>)mlfbs)
    {
    }

    public MlfbSelectionOption(ITstServiceWrapper tstServiceWrapper, IEnumerable<string> mlfbs)
    {
        TstServiceWrapper = tstServiceWrapper;
        ChangeMlfbSelection(mlfbs ?? Enumerable.Empty<string>());
    }

    public ITstServiceWrapper TstServiceWrapper { get; }

    public ObservableCollection<string> AvailableValues { get; } = new();

    /// <summary>The chosen order number; only one of the available values (or null) can be chosen.</summary>
    public string SelectedMlfb
    {
        get => _selectedMlfb;
        set
        {
            if (value != null && !AvailableValues.Contains(value)) return;
            if (SetField(ref _selectedMlfb, value)) OnPropertyChanged(nameof(SelectedValue));
        }
    }

    public string SelectedValue
    {
        get => SelectedMlfb;
        set => SelectedMlfb = value;
    }

    /// <summary>Replaces the offered order numbers; the choice is kept while it is still offered, else the first is chosen.</summary>
    public void ChangeMlfbSelection(IEnumerable<string> mlfbs)
    {
        var offered = mlfbs.Where(mlfb => !string.IsNullOrEmpty(mlfb)).Distinct().ToList();
        AvailableValues.Clear();
        foreach (var mlfb in offered) AvailableValues.Add(mlfb);

        SelectedMlfb = offered.Contains(_selectedMlfb) ? _selectedMlfb : offered.FirstOrDefault();
    }

    public string GetState() => SelectedMlfb;

    public void SetState(string state) => SelectedMlfb = state;
}

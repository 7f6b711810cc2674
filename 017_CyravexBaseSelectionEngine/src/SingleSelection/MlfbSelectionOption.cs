// MlfbSelectionOption: a drop-down of order numbers with the chosen one (missing from the first commit; the accessory
// selection fills and narrows it).
using Cyravex.Base.SelectionEngine;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;

public class MlfbSelectionOption : PredefinedOption<ConflictingMlfbWrapper>, IPersistableOption
{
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

    /// <summary>The id under which UI automation finds the drop-down.</summary>
    public string AutomationId { get; set; }

    /// <summary>The chosen order number; null while none is chosen. Only an offered number can be chosen.</summary>
    public string SelectedMlfb
    {
        get => Value?.Value?.Mlfb;
        set
        {
            if (value == null)
            {
                Value = null;
                return;
            }

            var entry = AvailableValues.FirstOrDefault(available => available.Value?.Mlfb == value);
            if (entry != null) Value = entry;
        }
    }

    /// <summary>The chosen entry (the same as <see cref="PredefinedOption{T}.Value" />).</summary>
    public PredefinedValue<ConflictingMlfbWrapper> SelectedValue
    {
        get => Value;
        set => Value = value;
    }

    protected override void OnValueChanged()
    {
        OnPropertyChanged(nameof(SelectedMlfb));
        OnPropertyChanged(nameof(SelectedValue));
    }

    /// <summary>
    /// Replaces the offered order numbers. With <paramref name="preserveIndex" /> the entry at the position of the former
    /// choice is chosen (the last one if the list got shorter); else the former order number stays chosen while it is
    /// still offered, and the first one is chosen otherwise.
    /// </summary>
    public void ChangeMlfbSelection(IEnumerable<string> mlfbs, bool preserveIndex = false)
    {
        var formerIndex = Value == null ? -1 : AvailableValues.IndexOf(Value);
        var formerMlfb = SelectedMlfb;
        var offered = mlfbs.Where(mlfb => mlfb != null).Distinct().ToList();

        AvailableValues.Clear();
        foreach (var mlfb in offered)
        {
            AvailableValues.Add(new PredefinedValue<ConflictingMlfbWrapper>(mlfb, new ConflictingMlfbWrapper(mlfb, false)));
        }

        if (preserveIndex && formerIndex >= 0 && AvailableValues.Count > 0)
        {
            Value = AvailableValues[Math.Min(formerIndex, AvailableValues.Count - 1)];
            return;
        }

        Value = AvailableValues.FirstOrDefault(entry => entry.Value.Mlfb == formerMlfb) ?? AvailableValues.FirstOrDefault();
    }

    /// <summary>Marks the offered order numbers that conflict (those in <paramref name="mlfbs" />); the others are cleared.</summary>
    public void SetConflictingMlfbs(IEnumerable<string> mlfbs)
    {
        var conflicting = new HashSet<string>(mlfbs ?? Enumerable.Empty<string>());
        foreach (var entry in AvailableValues.Where(entry => entry.Value != null))
        {
            entry.Value.IsConflicting = conflicting.Contains(entry.Value.Mlfb);
        }
    }

    public string GetState() => SelectedMlfb;

    public void SetState(string state) => SelectedMlfb = state;
}

/*
 * Holds one selectable estimation option: display text and its id, an inclusive value range and an
 * optional tooltip. IsChecked raises change notifications that the owning dialog listens to.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations;

internal class OptionViewModel : ViewModelBase
{
    private bool _isChecked;

    /// <summary>
    /// Fixed-value option: min and max both take the given value.
    /// </summary>
    public OptionViewModel(string textId, int value, string? tooltipTextId = null)
        : this(textId, value, value, tooltipTextId)
    {
    }

    public OptionViewModel(string textId, int min, int max, string? tooltipTextId = null)
    {
        Text = new ProgramText(textId);
        TextId = textId;
        MinValue = min;
        MaxValue = max;
        // A null or empty id gives HasTooltip false; Tooltip is still built from that id.
        HasTooltip = !string.IsNullOrEmpty(tooltipTextId);
        Tooltip = new ProgramText(tooltipTextId);
    }

    public bool HasTooltip { get; }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            if (_isChecked == value)
            {
                return;
            }

            _isChecked = value;
            OnPropertyChanged(nameof(IsChecked));
        }
    }

    public int MaxValue { get; }

    public int MinValue { get; }
    public ProgramText Text { get; }

    public string TextId { get; }

    public ProgramText Tooltip { get; }
}

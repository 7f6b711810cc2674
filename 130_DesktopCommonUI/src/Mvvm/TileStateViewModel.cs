// Missing class (written for 101/102): the checked and enabled state of one selection tile of the axis portfolio screen.
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Mvvm;

/// <summary>
/// State of one selection tile: whether it is checked and whether it can be chosen.
/// </summary>
public class TileStateViewModel : BindableBase
{
    private bool _isChecked;
    private bool _isEnabled = true;

    /// <summary>
    /// Creates a tile, checked or not.
    /// </summary>
    public TileStateViewModel(bool isChecked = false)
    {
        _isChecked = isChecked;
    }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }
}

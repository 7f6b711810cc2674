/*
 * A selectable option with an id, a text id and a selected flag, each raising change notification.
 * Equals compares all three, so the same option selected and unselected are not equal.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels.Models;

public class UiSelectorValue : BindableBase, System.IEquatable<UiSelectorValue>
{
    private string _id;
    private string _textId;
    private bool _isSelected;

    public string Id { get => _id; set => SetProperty(ref _id, value); }
    public string TextId { get => _textId; set => SetProperty(ref _textId, value); }
    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

    #region IEquatable

    public bool Equals(UiSelectorValue other)
    {
        if (other is null) return false;
        return Id == other.Id &&
            TextId == other.TextId &&
            IsSelected == other.IsSelected;
    }

    #endregion IEquatable
}

/*
 * Declares one read-only flag that marks a list item as a hint.
 */
namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public interface IBaseTypeListItemViewModelBase
{
    bool IsHintItem { get; }
}

/*
 * Contract for an input item that initializes, updates and reports incomplete input.
 */
namespace Desktop.Common.UI.Frontend.ViewModels.InputItems;

public interface IInputItemViewModel
{
    void Update();

    void Initialize();

    bool IsIncomplete();
}

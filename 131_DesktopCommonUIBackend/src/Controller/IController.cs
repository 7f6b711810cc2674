namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Life cycle of a UI backend controller: a view model initializes its controller when it is shown
/// (register for change notifications, start its services) and deinitializes it when it is closed.
/// </summary>
public interface IController
{
    void Initialize();

    void Deinitialize();
}

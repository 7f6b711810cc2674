using System;
using System.Runtime.CompilerServices;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// Coordinates view model updates and controller updates so that nested updates are run once at
/// the root context (see <see cref="ControllerUpdateContextHandler"/>).
/// </summary>
public interface IControllerUpdateContextHandler
{
    void HandleViewModelUpdateForChangedControllerData(Action viewModelUpdate,
                                                       [CallerMemberName] string change = "<unknown>");

    void HandleViewModelCommand(Action viewModelUpdate, Action controllerUpdate,
                                [CallerMemberName] string command = "<unknown>");

    void HandleViewModelPropertySetter(Action viewModelUpdate, Action controllerUpdate,
                                       [CallerMemberName] string property = null);
}

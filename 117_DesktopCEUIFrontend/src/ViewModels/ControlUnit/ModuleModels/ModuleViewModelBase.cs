using System;
using System.Collections.Generic;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Shared.CE.DomainModel.FunctionModules;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.ModuleModels;

/// <summary>
/// Base for function module view models; every change to the enabled flag or a selection is written
/// back immediately through SaveProperties.
/// </summary>
public abstract class ModuleViewModelBase
{
    private bool _isModuleEnabled;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleViewModelBase"/> class.
    /// </summary>
    /// <param name="controller">The controller.</param>
    /// <param name="moduleBase">The module base.</param>
    protected ModuleViewModelBase(IAxisPropertiesController controller, FunctionModuleBase moduleBase)
    {
        _controller = controller;
        // A null module is treated as disabled, so the base can be built even without module data.
        _isModuleEnabled = moduleBase?.IsEnabled ?? false;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the module is enabled.
    /// </summary>
    public bool IsModuleEnabled
    {
        get => _isModuleEnabled;
        set
        {
            _isModuleEnabled = value;

            // Setting the flag always saves, even when the value is unchanged, because no equality
            // check guards this call.
            SaveProperties();
        }
    }

    /// <summary>
    /// Saves the properties.
    /// </summary>
    protected abstract void SaveProperties();

    protected readonly IAxisPropertiesController _controller;

    /// <summary>
    /// Fills the UI control (Combobox) with the allowed enum values.
    /// </summary>
    /// <typeparam name="T">The enum type.</typeparam>
    /// <typeparam name="U">The enum mapper type.</typeparam>
    /// <param name="enumItems">The currently selected enum item.</param>
    /// <param name="mapper">The mapper used for mapping the enum values.</param>
    protected IEnumerable<string> Fill<T, U>(T[] enumItems, U mapper) where T : Enum where U : EnumMapperBase<T>
    {
        // A null array or mapper gives an empty list instead of an exception.
        if (enumItems == null || mapper == null)
        {
            yield break;
        }

        foreach (var f in enumItems)
        {
            yield return mapper.GetUITextIdFromEnum(f);
        }
    }
}

/*
 * View model for an axis performance function module: it lists the allowed performances as UI text
 * ids and holds the chosen one. A FunctionModulePerformanceEnumMapper, configured with the current
 * function module and control mode, converts between enum values and text ids in both directions.
 * Each change to the selection, or to the enabled flag through the base class, calls
 * SaveProperties. SaveProperties passes the flag and the mapped-back enum value to the caller's
 * onSave action and then asks the controller to save the axis properties.
 */
using System;
using System.Collections.ObjectModel;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using Shared.CE.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using FunctionModule = Shared.CE.DomainModel.Enums.FunctionModule;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.ModuleModels;

public class PerformanceModuleViewModel : ModuleViewModelBase
{
    private readonly Action<bool, FunctionModulePerformance> _onSave;
    private readonly FunctionModulePerformanceEnumMapper _mapper;

    /// <summary>
    /// Creates the specified controller.
    /// </summary>
    /// <param name="controller">The controller.</param>
    /// <param name="performanceModule">The performance module.</param>
    /// <param name="availablePerformances">The available performances.</param>
    /// <param name="onSave">The on save action.</param>
    /// <param name="sizerGlobalization">The globalization access.</param>
    /// <param name="functionModule">The currently used function module.</param>
    /// <param name="controlMode">The currently used control mode.</param>
    /// <returns></returns>
    public static PerformanceModuleViewModel Create(IAxisPropertiesController controller,
        PerformanceModule performanceModule,
        FunctionModulePerformance[] availablePerformances,
        Action<bool, FunctionModulePerformance> onSave,
        ISizerGlobalization sizerGlobalization,
        FunctionModule functionModule,
        ControlMode controlMode)
    {
        // Returns null instead of a view model when there is no performance module, so callers
        // must handle a null result.
        return performanceModule == null ? null : new PerformanceModuleViewModel(controller, performanceModule, availablePerformances, onSave, sizerGlobalization, functionModule, controlMode);
    }

    private PerformanceModuleViewModel(IAxisPropertiesController controller,
        PerformanceModule performanceModule,
        FunctionModulePerformance[] availablePerformances,
        Action<bool, FunctionModulePerformance> onSave,
        ISizerGlobalization sizerGlobalization,
        FunctionModule functionModule,
        ControlMode controlMode)
        : base(controller, performanceModule)
    {
        _mapper = new FunctionModulePerformanceEnumMapper(sizerGlobalization);
        // FunctionModule and ControlMode are set before any mapping, so both the initial selection
        // and the list are mapped under them.
        _mapper.FunctionModule = functionModule;
        _mapper.ControlMode = controlMode;

        // Assigned to the field rather than the property, so construction does not trigger a save.
        _selectedPerformance = _mapper.GetUITextIdFromEnum(performanceModule.Performance);
        _onSave = onSave;

        // Fill yields nothing when availablePerformances is null, which leaves the list empty.
        Performances = new ObservableCollection<string>(Fill(availablePerformances, _mapper));
    }

    private string _selectedPerformance;

    /// <summary>
    /// Gets or sets the selected performance.
    /// </summary>
    public string SelectedPerformance
    {
        get => _selectedPerformance;
        set
        {
            _selectedPerformance = value;

            SaveProperties();
        }
    }

    /// <summary>
    /// Gets the collection of available performances.
    /// </summary>
    public ObservableCollection<string> Performances { get; private set; }

    /// <summary>
    /// Saves the properties.
    /// </summary>
    protected override void SaveProperties()
    {
        // onSave runs before SaveAxisProperties, so the controller saves only after the caller has
        // applied the new values.
        _onSave(IsModuleEnabled, _mapper.GetEnumFromUITextId(SelectedPerformance));
        _controller.SaveAxisProperties();
    }
}

// The refresh of the partial AxisPropertiesViewModel (missing from the part): reads what the screen shows from its controller.
using System;
using System.ComponentModel;
using System.Linq;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.Safety;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit;

public partial class AxisPropertiesViewModel
{
    /// <summary>
    /// Rebuilds the axis types, control modes, pulse frequencies, performances, function modules and safety
    /// categories from the controller. Selections are written to their fields so that nothing is saved back;
    /// one change notice for all properties follows.
    /// </summary>
    private void OnPropertiesChanged(object sender, EventArgs e)
    {
        AvailableAxisTypes = new BindingList<AxisTypeModel>((_controller.AvailableAxisTypes ?? Array.Empty<AxisTypeModel>()).ToList());
        _hasAvailableAxisTypes = AvailableAxisTypes.Any();
        _selectedAxisType = _controller.SelectedAxisType;
        _isAxisTypeSupported = _controller.IsAxisTypeSupported;

        UpdateControlMode();
        UpdatePulseFrequency();
        UpdatePerformance();
        _hasAvailablePerformances = AvailablePerformances.Any();
        UpdateFunctionModules();

        _selectedSafetyCategories = new BindingList<SafetyCategoryViewModel>(
            new[] { SafetyCategory.Basic, SafetyCategory.Extended, SafetyCategory.Advanced }
                .Select(CreateSafetyCategory)
                .Where(category => category != null)
                .ToList());

        OnPropertyChanged(string.Empty);
    }
}

/*
 * Shows the control supply module limits as a one-row table built from the controller's derated
 * output current, with a fixed unit text and a translated label. The constructor fills the table
 * once. Initialize starts the controller, subscribes to DataChanged and rebuilds the table at
 * once, and each later DataChanged rebuilds it again. Deinitialize stops the controller and
 * removes the subscription.
 */
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.DCLink.UI.Backend.ControlSupplyModule;
using Desktop.DCLink.UI.Frontend.Models;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;

/// <summary>
/// VM for displaying the limits of the CSM.
/// </summary>
public class CsmLimitsViewModel : NavigatableViewModelBase
{
    private readonly ICsmLimitsController _controller;
    private readonly string _unitText;
    private readonly string _currentText;
    private ObservableCollection<ICsmLimitTableItem> _csmLimitRows;

    /// <summary>
    /// The table rows for the CSM limits.
    /// </summary>
    public ObservableCollection<ICsmLimitTableItem> CsmLimitRows
    {
        get => _csmLimitRows;
        // The setter raises the change notification itself, without comparing values. Every
        // rebuild assigns a new collection, so the grid rebinds each time.
        private set
        {
            _csmLimitRows = value;
            OnPropertyChanged(nameof(CsmLimitRows));
        }
    }

    /// <summary>
    /// Creates a new instance of the <see cref="CsmLimitsViewModel"/> class.
    /// </summary>
    public CsmLimitsViewModel(IReadOnlyIdentifiable? adapter, ISizerNavigator sizerNavigator, ICsmLimitsController controller, ISizerGlobalization globalization)
        : base(adapter, sizerNavigator, SizerModule.ControlSupplyModuleLimits)
    {
        // Only globalization is checked, because it is used right away below. A null controller
        // would first fail inside UpdateDataGrid.
        ArgumentNullException.ThrowIfNull(globalization);
        _controller = controller;

        _unitText = "A";
        // The label is translated once at construction, so a later change of language does not
        // reach it.
        _currentText = globalization.GetTranslatedText("Sizer_ID_CsmOutputCurrent", true);

        UpdateDataGrid();
    }

    private void UpdateDataGrid()
    {
        // Always exactly one row, built from the controller's current DeratedOutputCurrent value.
        CsmLimitRows =
        [
            new CsmLimitTableItem(_controller.DeratedOutputCurrent, _unitText, _currentText)
        ];
    }

    public override void Initialize()
    {
        _controller.Initialize();
        _controller.DataChanged += OnDataChanged;
        // Rebuilding right after subscribing shows the state the controller has after its
        // Initialize, instead of waiting for its next change.
        OnDataChanged(this, System.EventArgs.Empty);
    }

    public override void Deinitialize()
    {
        _controller.Deinitialize();
        _controller.DataChanged -= OnDataChanged;
    }

    private void OnDataChanged(object sender, System.EventArgs e)
    {
        UpdateDataGrid();
    }
}

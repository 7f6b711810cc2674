/*
 * Holds what results show for one configuration: the formatted buffer and recharge times, a
 * command for performance characteristics, and two comparison check-box flags that notify bound
 * views.
 */
using System.Windows.Input;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class DcUpsConfigurationInfosViewModel : ViewModelBase
{
    private bool _isSelectedForComparison;
    private bool _showComparisonCheckBox;

    public DcUpsConfigurationInfosViewModel(DcUpsConfigurationTimesViewModel timesViewModel, ICommand showPerformanceCharacteristicsCommand)
    {
        TimesViewModel = timesViewModel;
        ShowPerformanceCharacteristicsCommand = showPerformanceCharacteristicsCommand;
    }

    /// <summary>
    /// Notifies on every set, even when the value does not change.
    /// </summary>
    public bool IsSelectedForComparison
    {
        get => _isSelectedForComparison;
        set
        {
            _isSelectedForComparison = value;
            OnPropertyChanged();
        }
    }

    public ICommand ShowPerformanceCharacteristicsCommand { get; }
    public DcUpsConfigurationTimesViewModel TimesViewModel { get; }
    /// <summary>
    /// Controls whether this configuration's comparison check box is shown; like
    /// IsSelectedForComparison, it notifies on every set.
    /// </summary>
    public bool ShowComparisonCheckBox
    {
        get => _showComparisonCheckBox;
        set
        {
            _showComparisonCheckBox = value;
            OnPropertyChanged();
        }
    }
}

/*
 * Tree item in a consumer chooser that wraps one ConsumerViewModel, with an enabled flag, an
 * assignment flag and a lazily created list of child items. Every set of AssignToSelectiveHedging,
 * even to the same value, first notifies bindings and then reports this item to the shared
 * ConsumerChooserModel. SetSelectiveHedgingAssignment writes a module option id into the
 * consumer's assignment option, or clears it, and keeps the consumer's AssignToPsu option in step
 * with whether an id was given.
 */
using System.Collections.ObjectModel;
using Cyravex.Windows.Prism;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;

internal class ConsumersChooserItemViewModel : ViewModelBase
{
    #region Fields

    private readonly ConsumerChooserModel _model;
    private bool  _assignToSelectiveHedging;
    private bool  _isEnabled;
    private ObservableCollection<ConsumersChooserItemViewModel>? _children;

    #endregion

    #region Constructors

    public ConsumersChooserItemViewModel(ConsumerChooserModel model, ConsumerViewModel consumer)
    {
        _model = model;
        Consumer = consumer;
    }

    #endregion

    #region Properties

    public bool AssignToSelectiveHedging
    {
        get => _assignToSelectiveHedging;
        set
        {
            _assignToSelectiveHedging = value;
            OnPropertyChanged(nameof(AssignToSelectiveHedging));

            // The model is told after PropertyChanged fires, so model listeners read the new
            // value.
            _model.RaiseAssignToSelectiveHedgingChanged(this);
        }
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            _isEnabled = value;
            OnPropertyChanged(nameof(IsEnabled));
        }
    }

    /// <summary>
    /// The collection is created on first access, so Children is never null.
    /// </summary>
    public ObservableCollection<ConsumersChooserItemViewModel> Children => _children ??= new ObservableCollection<ConsumersChooserItemViewModel>();
    public ConsumerViewModel Consumer { get; }

    #endregion

    #region Methods

    public void SetSelectiveHedgingAssignment(string moduleOptionId)
    {
        if (string.IsNullOrEmpty(moduleOptionId))
        {
            Consumer.SelectiveHedgingAssignment.ClearValue();
        }
        else
        {
            Consumer.SelectiveHedgingAssignment.SelectedValue = moduleOptionId;
        }

        // A null or empty id sets AssignToPsu to no; any other id sets it to yes.
        Consumer.AssignToPsu.YesChecked = !string.IsNullOrEmpty(moduleOptionId);
    }

    #endregion
}

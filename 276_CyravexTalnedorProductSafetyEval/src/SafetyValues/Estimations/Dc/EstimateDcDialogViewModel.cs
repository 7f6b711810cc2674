/*
 * Backs a dialog in which the user checks one estimation option and gets a DC value bounded by
 * that option's range. The option list is chosen by subsystem type. Every option's change
 * notifications go to one handler, which keeps at most one option checked and copies the checked
 * option's MinValue and MaxValue into MinimumDc and MaximumDc, resetting DcValue to the minimum.
 * Stored DcEstimationSettings restore the selection and value during construction, and GetSettings
 * captures them again. OkCommand copies DcValue into Result before closing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Dc;

internal class EstimateDcDialogViewModel : DialogViewModelBase
{
    /// <summary>
    /// Options for Detection and Evaluation subsystems. A single number makes a fixed range, so
    /// Option1 gives MinValue = MaxValue = 90, while two-number entries such as Option3 allow 0 to
    /// 99. Each view model instance builds its own option objects, so checked state is not carried
    /// from one dialog instance to the next.
    /// </summary>
    private readonly ObservableCollection<OptionViewModel> _evaluationOrDetectionOptions =
        new ObservableCollection<OptionViewModel>(new[]
                                                  {
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option1",
                                                                          90),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option2",
                                                                          99),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option3",
                                                                          0, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option3.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option4",
                                                                          90),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option5",
                                                                          99),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option6",
                                                                          90, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option6.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option7",
                                                                          99),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option8",
                                                                          0, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option8.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option9",
                                                                          60),
                                                  });

    /// <summary>
    /// Options for Reaction subsystems, built the same way; Option15, for example, spans 90 to 99
    /// and carries a tooltip id.
    /// </summary>
    private readonly ObservableCollection<OptionViewModel> _reactionOptions =
        new ObservableCollection<OptionViewModel>(new[]
                                                  {
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option10",
                                                                          0, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option10.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option11",
                                                                          0, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option11.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option12",
                                                                          90),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option13",
                                                                          99),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option14",
                                                                          99),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option15",
                                                                          90, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option15.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option16",
                                                                          0, 99,
                                                                          "SafetyEvaluation.EstimateDcDialog.Option16.Tooltip"),
                                                      new OptionViewModel("SafetyEvaluation.EstimateDcDialog.Option17",
                                                                          99),
                                                  });

    /// <summary>
    /// Current DC; written by SetDcValues, by restored settings or through the binding.
    /// </summary>
    private int _dcValue;

    public ProgramText DcHeader { get; } = new ProgramText("SafetyEvaluation.EstimateDcDialog.DcHeader");

    public ProgramText DcValidDescription { get; } =
        new ProgramText("SafetyEvaluation.EstimateDcDialog.DcValidDescription");

    /// <summary>
    /// Bounds of the checked option; both stay 0 until some option is checked.
    /// </summary>
    private int _maximumDc;

    private int _minimumDc;

    public ProgramText Note1 { get; } = new ProgramText("SafetyEvaluation.EstimateDcDialog.Note1.Text");

    public ProgramText Note2 { get; } = new ProgramText("SafetyEvaluation.EstimateDcDialog.Note2.Text");

    public ProgramText Note3 { get; } = new ProgramText("SafetyEvaluation.EstimateDcDialog.Note3.Text");
    public ProgramText Title { get; } = new ProgramText("SafetyEvaluation.EstimateDcDialog.Titel");


    /// <summary>
    /// Handlers are attached before InitializeSelection, so the IsChecked writes made while
    /// restoring already pass through Option_PropertyChanged and update the range.
    /// </summary>
    public EstimateDcDialogViewModel(SubsystemType subSystemType, IPluginPopupService popupService, DcEstimationSettings settings)
        : base(popupService)
    {
        OkCommand = new DelegateCommand(Ok);
        Options = SetupOptions(subSystemType);
        foreach (var option in Options)
        {
            option.PropertyChanged += Option_PropertyChanged;
        }
        InitializeSelection(settings);
    }

    /// <summary>
    /// Detection and Evaluation share one list. Any other subsystem type gets an empty collection,
    /// which leaves the range and DcValue at 0 unless the stored settings supply a DC.
    /// </summary>
    private ObservableCollection<OptionViewModel> SetupOptions(SubsystemType subSystemType)
    {
        switch (subSystemType)
        {
            case SubsystemType.Detection:
            case SubsystemType.Evaluation:
                return _evaluationOrDetectionOptions;
            case SubsystemType.Reaction:
                return _reactionOptions;
            default:
                return new ObservableCollection<OptionViewModel>();
        }
    }
    
    /// <summary>
    /// Raises a change notification only when the value actually differs; the same pattern is used
    /// for MaximumDc and MinimumDc.
    /// </summary>
    public int DcValue
    {
        get => _dcValue;
        set
        {
            if (_dcValue == value)
            {
                return;
            }

            _dcValue = value;
            OnPropertyChanged(nameof(DcValue));
        }
    }

    public int MaximumDc
    {
        get => _maximumDc;
        set
        {
            if (_maximumDc == value)
            {
                return;
            }

            _maximumDc = value;
            OnPropertyChanged(nameof(MaximumDc));
        }
    }

    public int MinimumDc
    {
        get => _minimumDc;
        set
        {
            if (_minimumDc == value)
            {
                return;
            }

            _minimumDc = value;
            OnPropertyChanged(nameof(MinimumDc));
        }
    }

    public ICommand OkCommand { get; }

    public IEnumerable<OptionViewModel> Options { get; }

    /// <summary>
    /// Stays null unless Ok has run.
    /// </summary>
    public int? Result { get; private set; }

    /// <summary>
    /// Stores the TextIds of checked options, normally zero or one, together with the current
    /// DcValue, in the form InitializeSelection reads back.
    /// </summary>
    public DcEstimationSettings GetSettings()
    {
        var selectedEstimations = Options.Where(x => x.IsChecked)
                                         .Select(x => x.TextId)
                                         .ToList();

        return new DcEstimationSettings
        {
            Dc = DcValue,
            SelectedOptions = selectedEstimations
        };
    }

    /// <summary>
    /// With stored ids, each option is checked only if its TextId is listed. Every check fires
    /// Option_PropertyChanged and unchecks the rest, so if several ids match, the last matching
    /// option in list order stays checked. Without stored ids the first option is checked, if there
    /// is one.
    /// </summary>
    private void InitializeSelection(DcEstimationSettings settings)
    {
        if (settings.SelectedOptions.Any())
        {
            foreach (var option in Options)
            {
                option.IsChecked = settings.SelectedOptions.Contains(option.TextId);
            }
        }
        else
        {
            var firstOption = Options.FirstOrDefault();
            if (firstOption != null)
            {
                firstOption.IsChecked = true;
            }
        }

        // When no stored id matched, nothing is checked, FirstOrDefault yields null and
        // SetDcValues keeps the bounds as they are.
        SetDcValues(Options.FirstOrDefault(x => x.IsChecked));
        // Applied after the range is set, so a saved DC overrides the option's minimum. For
        // example, Option6 checked with a saved Dc of 95 gives a range of 90..99 and a DcValue of
        // 95.
        if (settings.Dc.HasValue)
        {
            DcValue = settings.Dc.Value;
        }
    }

    /// <summary>
    /// Result is set before Close, so it is already available to code that runs once the dialog has
    /// closed.
    /// </summary>
    private void Ok()
    {
        Result = DcValue;
        Close();
    }

    /// <summary>
    /// Acts only when an option becomes checked. Unchecking the others re-enters this handler with
    /// IsChecked false, which does nothing, and the range then follows the new option. Unchecking
    /// the selected option leaves none checked and keeps the last range and DcValue.
    /// </summary>
    private void Option_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        var option = sender as OptionViewModel;
        if (option == null)
        {
            return;
        }

        var otherOptions = Options.Where(o => o != sender);
        if (e.PropertyName == nameof(OptionViewModel.IsChecked) && option.IsChecked)
        {
            foreach (var otherOption in otherOptions)
            {
                otherOption.IsChecked = false;
            }

            SetDcValues(option);
        }
    }

    /// <summary>
    /// Null means nothing is checked, so the bounds are kept. Otherwise DcValue restarts at
    /// MinValue: checking Option9 sets the minimum, the maximum and the value all to 60.
    /// </summary>
    private void SetDcValues(OptionViewModel? thisOption)
    {
        if (thisOption == null)
        {
            return;
        }

        MinimumDc = thisOption.MinValue;
        MaximumDc = thisOption.MaxValue;
        DcValue = thisOption.MinValue;
    }
}

using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using SafetyStandard = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model.SafetyStandard;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.OtherDevice.ViewModels;

/// <summary>
///     Provides the object for displaying and editing the data from Safety Requirements Dialog.
/// </summary>
internal class SafetyValuesViewModel : ViewModelBase
{
    /// <summary>
    ///     Contains the device.
    /// </summary>
    private readonly IReadOnlyDevice _device;

    /// <summary>
    ///     Handling of translation id's.
    /// </summary>
    private readonly ITranslatorFactory _translator;

    /// <summary>
    ///     States if there are safety values already.
    /// </summary>
    private bool _hasSafetyValues;

    /// <summary>
    ///     Contains SafetyValues.
    /// </summary>
    private Talnedor.Product.SafetyEvaluation.Business.Calculation.SafetyValues _safetyValues;

    /// <summary>
    ///     States if the Safety Values should be visible in the OtherDeviceSettingsView.
    /// </summary>
    private bool _showDetails;

    /// <summary>
    ///     Shows the different dialogs if needed.
    /// </summary>
    private readonly SafetyValuesDialogService _safetyDialogService;

    /// <summary>
    /// Formats the MTTFd value as a duration.
    /// </summary>
    private readonly Talnedor.Product.SafetyEvaluation.Business.Calculation.ResultFormatter _resultFormatter;

    /// <summary>
    /// Loaded with the safety article. It is handed to the dialog and supplies the name key for
    /// VDMA descriptions.
    /// </summary>
    private readonly UseCase _useCase;

    /// <summary>
    /// Supplies the culture for the exponential PFHd text.
    /// </summary>
    private readonly ICultureProvider _cultureProvider;

    /// <summary>
    /// Resolves localized descriptions for VDMA devices.
    /// </summary>
    private readonly VdmaCollection _vdmaCollection;

    /// <summary>
    ///     Initializes a new instance of the <see cref="SafetyValuesViewModel" /> class.
    /// </summary>
    /// <param name="device">The displayed device.</param>
    /// <param name="translator">The translator from Cyravex.Plugin.</param>
    /// <param name="safetyDialogService">The dialog service for showing safety-related dialogs.</param>
    /// <param name="cultureProvider">Used in order to determine language settings of the user.</param>
    /// <param name="vdmaCollection">Used in order to localize the description of VDMA devices.</param>
    public SafetyValuesViewModel(IReadOnlyDevice device, ITranslatorFactory translator,
        Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services.SafetyValuesDialogService safetyDialogService,
        ICultureProvider cultureProvider, VdmaCollection vdmaCollection)
    {
        _vdmaCollection = vdmaCollection;
        // The formatter takes the culture provider, so durations follow the user's language
        // settings.
        _resultFormatter = new Talnedor.Product.SafetyEvaluation.Business.Calculation.ResultFormatter(cultureProvider);
        _device = device;
        // Persistence is used only during construction to load the values and the use case, and is
        // not kept.
        var persistence = new Persistence();
        _translator = translator;
        _cultureProvider = cultureProvider;
        _safetyDialogService = safetyDialogService;

        // The same command serves both the add and the edit button. The flag only decides which
        // one is offered.
        AddSafetyValuesCommand = new DelegateCommand(ShowSafetyDialog);

        // Options built with CalculationField.None are not driven by the relevant field list.
        // Their IsVisible is set directly in UpdateFields.
        SubsystemOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Subsystem",
            CalculationField.None, cultureProvider, translator);

        IsoArchitectureOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.ArchitectureIso",
            CalculationField.None, cultureProvider, translator);

        IecArchitectureOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.ArchitectureIec",
            CalculationField.None, cultureProvider, translator);

        B10DOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.B10D", CalculationField.B10D,
            cultureProvider, translator);

        B10Option = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.B10", CalculationField.B10,
            cultureProvider,
            translator);

        MaxServiceLifetimeT1Option = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.MaxServiceLifetime",
            CalculationField.MaxServiceLifeTimeT1Channel1,
            cultureProvider,
            translator);

        WearRelatedServiceLifeOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.WearRelatedServiceLife",
            CalculationField.WearRelatedServiceLife,
            cultureProvider,
            translator);

        MtbfOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mtbf", CalculationField.Mtbf,
            cultureProvider,
            translator);

        MttfdOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttfd", CalculationField.Mttfd,
            cultureProvider,
            translator);

        MttfOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Mttf", CalculationField.Mttf,
            cultureProvider,
            translator);

        RatioOfDangerousFailuresOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.RatioOfDangerousFailures",
            CalculationField.RatioOfDangerousFailures,
            cultureProvider,
            translator);

        TestIntervalT2Option = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.NumberOfOperations", CalculationField.TestIntervallT2Channel1,
            cultureProvider,
            translator);

        DcOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.DC", CalculationField.Dc, cultureProvider,
            translator);

        WellTriedComponentsOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.WellTriedComponents.Header",
            CalculationField.WellTriedComponents,
            cultureProvider,
            translator);

        LambdaDOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.LambdaD", CalculationField.LambdaD, cultureProvider,
            translator);

        CcfFactorOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.CcfFactor", CalculationField.CcfFactor,
            cultureProvider,
            translator);

        CcfPointsOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.CcfPoint", CalculationField.CcfPoints,
            cultureProvider,
            translator);

        SafeStateOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.SafeStateViaTestingChannel",
            CalculationField.SafeStateViaTestingChannel,
            cultureProvider,
            translator);

        MttfdOfTestingChannelOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.TestingChannelMttfd",
            CalculationField.MttfdTestingChannel,
            cultureProvider,
            translator);

        ArchitecturalConstraintsOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.ArchitecturalConstraint",
            CalculationField.ArchitecturalConstraints,
            cultureProvider,
            translator);

        PlOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pl", CalculationField.Pl, cultureProvider, translator);

        SilOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Sil", CalculationField.Sil, cultureProvider,
            translator);

        SilClOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.MaxSil", CalculationField.SilCl, cultureProvider,
            translator);

        PfhdOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Pfh", CalculationField.Pfhd, cultureProvider,
            translator);
        ManufacturerOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Manufacturer", CalculationField.None,
            cultureProvider,
            translator);
        OrderNumberOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.OrderNumber", CalculationField.None,
            cultureProvider,
            translator);
        DescriptionOption = new DisplayOptionViewModel("SafetyEvaluation.SafetyValues.Description", CalculationField.None,
            cultureProvider,
            translator);
        // Only the first safety article of the device is used. When there is none, null is passed
        // on to the persistence loads.
        var safetyArticle =
            new OtherDeviceAdapter().GetSafetyArticles(device).FirstOrDefault();

        // The result is materialised once so that Any and First do not enumerate the source twice.
        var values = persistence.LoadSafetyValues(safetyArticle).ToList();


        // If nothing is stored, an empty SafetyValues is used and the flag stays false. The option
        // values are still set from it, but the flag-based options stay hidden.
        if (!values.Any())
        {
            _safetyValues = new Talnedor.Product.SafetyEvaluation.Business.Calculation.SafetyValues();
            _hasSafetyValues = false;
        }
        else
        {
            // Only the first stored entry is shown. Any further entries are ignored.
            _safetyValues = values.First();
            _hasSafetyValues = true;
        }

        _useCase = persistence.LoadUseCase(safetyArticle);
        
        // This runs last because it reads _safetyValues, _useCase and every option created above.
        // The VDMA description needs _useCase.NameKey, so calling it before LoadUseCase would
        // leave _useCase null.
        UpdateFields();
    }

    /// <summary>
    ///     Gets command for adding SafetyValues in the extra Safety Requirement Dialog.
    /// </summary>
    public ICommand AddSafetyValuesCommand { get; }

    /// <summary>
    ///     Gets if the calculations field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel ArchitecturalConstraintsOption { get; }

    /// <summary>
    ///     Gets if the B10D field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel B10DOption { get; }

    /// <summary>
    ///     Gets if the B10 field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel B10Option { get; }

    /// <summary>
    ///     Gets if the calculations field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel CcfFactorOption { get; }

    /// <summary>
    ///     Gets if the calculations field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel CcfPointsOption { get; }

    /// <summary>
    ///     Gets if the DC field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel DcOption { get; }

    /// <summary>
    ///     Gets description field.
    /// </summary>
    public DisplayOptionViewModel DescriptionOption { get; }

    /// <summary>
    ///     Gets if safety values can be added.
    /// </summary>
    public bool CanAddSafetyValues => !HasSafetyValues;

    /// <summary>
    ///     Gets if safety values can be edited.
    /// </summary>
    public bool CanEditSafetyValues => HasSafetyValues;

    /// <summary>
    ///     Gets or sets if a device has safety values already.
    /// </summary>
    public bool HasSafetyValues
    {
        get => _hasSafetyValues;
        set
        {
            // An unchanged value returns early, so neither the notifications nor UpdateFields run.
            if (_hasSafetyValues == value) return;
            _hasSafetyValues = value;
            OnPropertyChanged(nameof(HasSafetyValues));
            // UpdateFields must run after the flag is stored, because the visibility of the
            // subsystem, architecture, manufacturer, order number and description options is taken
            // from HasSafetyValues.
            UpdateFields();
            // CanAddSafetyValues and CanEditSafetyValues are computed from HasSafetyValues, so
            // both are raised whenever the flag changes.
            OnPropertyChanged(nameof(CanAddSafetyValues));
            OnPropertyChanged(nameof(CanEditSafetyValues));
        }
    }

    /// <summary>
    ///     Gets if the Architecture field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel IecArchitectureOption { get; }

    /// <summary>
    ///     Gets if the Architecture field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel IsoArchitectureOption { get; }

    /// <summary>
    ///     Gets if the LambdaD field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel LambdaDOption { get; }

    /// <summary>
    ///     Gets if the MaxServiceLifetimeT1 field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel MaxServiceLifetimeT1Option { get; }

    /// <summary>
    ///     Gets if the WearRelatedServiceLife field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel WearRelatedServiceLifeOption { get; }

    /// <summary>
    ///     Gets if the Mtbf field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel MtbfOption { get; }

    /// <summary>
    ///     Gets if the Mttfd of testing channel field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel MttfdOfTestingChannelOption { get; }

    /// <summary>
    ///     Gets if the Mttfd field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel MttfdOption { get; }

    /// <summary>
    ///     Gets if the Mttf field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel MttfOption { get; }

    /// <summary>
    ///     Gets manufacturer field.
    /// </summary>
    public DisplayOptionViewModel ManufacturerOption { get; }

    /// <summary>
    ///     Gets order number field.
    /// </summary>
    public DisplayOptionViewModel OrderNumberOption { get; }

    /// <summary>
    ///     Gets if the Pfhd field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel PfhdOption { get; }

    /// <summary>
    ///     Gets if the Pl field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel PlOption { get; }

    /// <summary>
    ///     Gets if the RatioOfDangerousFailures field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel RatioOfDangerousFailuresOption { get; }

    /// <summary>
    ///     Gets if the SafeStateViaTestingChannelOption field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel SafeStateOption { get; }

    /// <summary>
    ///     Gets the add safety values button text.
    /// </summary>
    public ProgramText SafetyValuesAddButtonText => new("SafetyEvaluation.OtherDevice.AddSafetyValues");

    /// <summary>
    ///     Gets the edit safety values button text.
    /// </summary>
    public ProgramText SafetyValuesEditButtonText => new("SafetyEvaluation.OtherDevice.EditSafetyValues");

    /// <summary>
    ///     Gets or sets if the safety values should be visible.
    /// </summary>
    public bool ShowDetails
    {
        get => _showDetails;
        set
        {
            if (_showDetails == value) return;
            _showDetails = value;
            OnPropertyChanged(nameof(ShowDetails));
        }
    }

    /// <summary>
    ///     Gets if the SilCl field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel SilClOption { get; }

    /// <summary>
    ///     Gets if the SIL field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel SilOption { get; }

    /// <summary>
    ///     Gets if the Subsystem field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel SubsystemOption { get; }

    /// <summary>
    ///     Gets the frequency of T2 in String.
    /// </summary>
    public string TestIntervalT2Frequency { get; private set; }

    /// <summary>
    ///     Gets if the T2 field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel TestIntervalT2Option { get; }

    /// <summary>
    ///     Gets if the WellTriedComponents field should be editable for the user.
    /// </summary>
    public DisplayOptionViewModel WellTriedComponentsOption { get; }

    private void ShowSafetyDialog()
    {
        // The dialog always gets SafetyStandard.None, whatever Norm the loaded values carry. It
        // returns true only when values were added.
        var added = _safetyDialogService.ShowSafetyValuesDialog(_device, _safetyValues.Subsystem, _useCase,
            SafetyStandard.None);

        if (!added) return;

        var reloaded = new Persistence()
            .LoadSafetyValues(new OtherDeviceAdapter().GetSafetyArticles(_device).FirstOrDefault()).ToList();
        if (reloaded.Any()) _safetyValues = reloaded.First();
        
        // If HasSafetyValues is already true, the setter returns early, so UpdateFields is
        // called here to show the reloaded values.
        HasSafetyValues = true;
        UpdateFields();
        // A null property name tells WPF bindings that every property of this view model may have
        // changed.
        OnPropertyChanged(null);
    }

    private void UpdateFields()
    {
        // The field list depends on the standard. Only Iso13849 uses the ISO overload with the ISO
        // architecture and PL. Every other value, Default included, falls to the IEC overload with
        // the IEC architecture, DC and SIL. The (int) cast drops any fractional part of Dc before
        // it is passed in.
        var relevantFields = _safetyValues.Norm == SafetyStandard.Iso138491
            ? RelevantFields
                .For(_safetyValues.Subsystem, _safetyValues.Calculation, _safetyValues.ArchitectureIso, _safetyValues.Pl)
                .ToList()
            : RelevantFields
                .For(_safetyValues.Subsystem, _safetyValues.Calculation, _safetyValues.ArchitectureIec,
                    (int)_safetyValues.Dc, _safetyValues.Sil).ToList();

        SubsystemOption.IsVisible = HasSafetyValues;
        SubsystemOption.SetValue(_safetyValues.Subsystem);

        // The ISO architecture is shown only when values exist, the standard is Iso13849 and the
        // calculation is not Iec13849PlD.
        IsoArchitectureOption.IsVisible = HasSafetyValues &&
                                          _safetyValues.Norm == SafetyStandard.Iso138491 &&
                                          _safetyValues.Calculation != CalculationFaultrate.Pl;
        IsoArchitectureOption.SetValue(_safetyValues.ArchitectureIso);

        // The IEC architecture is shown only when values exist, the standard is Iec62061 and the
        // calculation is not Pfhd.
        IecArchitectureOption.IsVisible = HasSafetyValues &&
                                          _safetyValues.Norm == SafetyStandard.Iec62061 &&
                                          _safetyValues.Calculation != CalculationFaultrate.Sil;
        IecArchitectureOption.SetValue(_safetyValues.ArchitectureIec);

        // Each calculation option takes its state from the same relevant field list and then its
        // value. The value is set even when the field is not relevant.
        B10DOption.UpdateIgnoringReadOnly(relevantFields);
        B10DOption.SetValue(_safetyValues.B10D);

        B10Option.UpdateIgnoringReadOnly(relevantFields);
        B10Option.SetValue(_safetyValues.B10);

        MaxServiceLifetimeT1Option.UpdateIgnoringReadOnly(relevantFields);
        MaxServiceLifetimeT1Option.SetValue(_safetyValues.T1);

        WearRelatedServiceLifeOption.UpdateIgnoringReadOnly(relevantFields);
        WearRelatedServiceLifeOption.SetValue(_safetyValues.T10d);

        MtbfOption.UpdateIgnoringReadOnly(relevantFields);
        MtbfOption.SetValue(_safetyValues.Mtbf);

        MttfdOption.UpdateIgnoringReadOnly(relevantFields);
        // Only a real number is formatted as a duration with two decimals. NaN is passed through
        // unformatted, because the formatter is not given it.
        if (!double.IsNaN(_safetyValues.Mttfd))
        {
            MttfdOption.SetValue(_resultFormatter.Duration(_safetyValues.Mttfd, 2));
        }
        else
        {
            MttfdOption.SetValue(_safetyValues.Mttfd);
        }

        MttfOption.UpdateIgnoringReadOnly(relevantFields);
        MttfOption.SetValue(_safetyValues.Mttf);

        RatioOfDangerousFailuresOption.UpdateIgnoringReadOnly(relevantFields);
        RatioOfDangerousFailuresOption.SetValue(_safetyValues.RatioOfFailures);


        TestIntervalT2Option.UpdateIgnoringReadOnly(relevantFields);
        TestIntervalT2Option.SetValue(_safetyValues.T2);
        // A Default frequency gives an empty string. When no translator is present, the
        // null-conditional yields null instead. No change notification is raised here; the dialog
        // path refreshes it through OnPropertyChanged(null).
        TestIntervalT2Frequency = _safetyValues.T2Frequency == FrequencyTimeSpan.None
            ? string.Empty
            : _translator?.ForText(_safetyValues.T2Frequency.GetTextId()).Text;


        DcOption.UpdateIgnoringReadOnly(relevantFields);
        DcOption.SetValue(_safetyValues.Dc);

        WellTriedComponentsOption.UpdateIgnoringReadOnly(relevantFields);
        WellTriedComponentsOption.SetValue(_safetyValues.WellTriedComponents);

        LambdaDOption.UpdateIgnoringReadOnly(relevantFields);
        LambdaDOption.SetValue(_safetyValues.LambdaD);

        CcfFactorOption.UpdateIgnoringReadOnly(relevantFields);
        CcfFactorOption.SetValue(_safetyValues.CcfFactor);

        CcfPointsOption.UpdateIgnoringReadOnly(relevantFields);
        CcfPointsOption.SetValue(_safetyValues.CcfPoints);

        SafeStateOption.UpdateIgnoringReadOnly(relevantFields);
        SafeStateOption.SetValue(_safetyValues.SafeStateViaTestingChannel);

        MttfdOfTestingChannelOption.UpdateIgnoringReadOnly(relevantFields);
        MttfdOfTestingChannelOption.SetValue(_safetyValues.MttfdOfTestingChannel);

        ArchitecturalConstraintsOption.UpdateIgnoringReadOnly(relevantFields);
        ArchitecturalConstraintsOption.SetValue(_safetyValues.ArchitecturalConstraints);

        PlOption.UpdateIgnoringReadOnly(relevantFields);
        PlOption.SetValue(_safetyValues.Pl);

        SilOption.UpdateIgnoringReadOnly(relevantFields);
        SilOption.SetValue(_safetyValues.Sil);

        SilClOption.UpdateIgnoringReadOnly(relevantFields);
        // The maximum SIL claim limit comes from a method on SafetyValues rather than from a
        // stored field.
        SilClOption.SetValue(_safetyValues.GetSilCl());

        PfhdOption.UpdateIgnoringReadOnly(relevantFields);
        // PFHd is shown in exponential notation using the culture from the culture provider.
        PfhdOption.SetValue(_safetyValues.Pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture()));

        ManufacturerOption.IsVisible = HasSafetyValues;
        ManufacturerOption.SetValue(_safetyValues.Manufacturer);

        OrderNumberOption.IsVisible = HasSafetyValues;
        OrderNumberOption.SetValue(_safetyValues.OrderNumber);

        // The description is visible whenever values exist. Its source depends on the device kind.
        DescriptionOption.IsVisible = HasSafetyValues;

        // For VDMA devices the description is looked up in the VDMA collection by the use case
        // name key and the database file name. Other devices show the stored text.
        if (OtherDeviceAdapter.IsVdmaDevice(_device))
        {
            var vdmaDbFileName = _safetyValues.VdmaDbFileName;

            // This lookup uses CultureInfo.CurrentCulture, not the culture provider used for the
            // numeric fields.
            DescriptionOption.SetValue(_vdmaCollection.LocalizeText(_useCase.NameKey, vdmaDbFileName, CultureInfo.CurrentCulture));
        }
        else
        {
            DescriptionOption.SetValue(_safetyValues.Description);
        }
    }
}

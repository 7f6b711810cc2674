/*
 * Presents one two-channel group for editing. The constructor builds an EditTwoChannelModel from
 * the explorer root and the group. It also walks the tree with a FindParentFunctionVisitor to find
 * the group's parent function, which it passes to the level indicator and safety layout child view
 * models. Circuit-wide values come from the model's SafetyValues and per-channel values from
 * TopSafetyValues and BottomSafetyValues; each getter turns them into localized display text,
 * mostly returning empty text when the source is null or NaN. Pfhd and the level strings are fixed
 * in the constructor. Name and Description write through to the group and call Explorer.Updated
 * before notifying.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;
using Calculation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    /// <summary>
    /// ViewModel for editing two-channel groups.
    /// </summary>
    internal class EditTwoChannelGroupViewModel : BaseGroupViewModel
    {
        /// <summary>
        /// Formats numbers and durations with the culture from the injected provider; used for
        /// LambdaD, MTTFd and wear-related service life.
        /// </summary>
        private readonly ResultFormatter _formatter;
        /// <summary>
        /// Created per view model and used only by WearRelatedServiceLifeText to derive a service
        /// life from B10D and operation frequency.
        /// </summary>
        private readonly CalculationKernel _kernel;
        private readonly ILocalization _localization;
        /// <summary>
        /// Built from the explorer root and the group; it supplies the standard, the subsystem type
        /// and the computed circuit and per-channel safety values read by the getters below.
        /// </summary>
        private readonly EditTwoChannelModel _model;
        /// <summary>
        /// The edited data object itself: Name, Description, Dc1/Dc2, their estimation settings and
        /// the channel fill state are read from and written to it directly, not through the model.
        /// </summary>
        private readonly TwoChannelGroup _group;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly ICultureProvider _cultureProvider;
        private readonly IPluginPopupService _popupService;

        /// <summary>
        /// Caption texts are created once per instance from fixed text keys; each pairs with the
        /// value property of the same stem below.
        /// </summary>
        public ProgramText ArchitecturalConstraintsText { get; } =
            new("SafetyEvaluation.EditTwoChannel.ArchitecturalConstraints");

        public ProgramText ArchitectureCategoryText { get; } =
            new("SafetyEvaluation.EditTwoChannel.ArchitectureCategory");

        public ProgramText CcfFactorText { get; } = new("SafetyEvaluation.EditTwoChannel.CcfFactor");
        public ProgramText CcfPointsText { get; } = new("SafetyEvaluation.EditTwoChannel.CcfPoints");
        public ProgramText DcCircuitText { get; } = new("SafetyEvaluation.EditTwoChannel.DcCircuit");
        public ProgramText DcChannel1Text { get; } = new("SafetyEvaluation.EditTwoChannel.DcChannel1");
        public ProgramText DcChannel2Text { get; } = new("SafetyEvaluation.EditTwoChannel.DcChannel2");
        public ProgramText DescriptionText { get; } = new("SafetyEvaluation.EditTwoChannel.DescriptionText");
        public ProgramText LambdaD1Text { get; } = new("SafetyEvaluation.EditTwoChannel.LambdaD1");
        public ProgramText LambdaD2Text { get; } = new("SafetyEvaluation.EditTwoChannel.LambdaD2");
        public ProgramText MaxChannel1Text { get; } = new("SafetyEvaluation.EditTwoChannel.MaxChannel1");
        public ProgramText MaxChannel2Text { get; } = new("SafetyEvaluation.EditTwoChannel.MaxChannel2");
        public ProgramText MaxT1Channel1Text { get; } = new("SafetyEvaluation.EditTwoChannel.MaxT1Channel1");
        public ProgramText MaxT1Channel2Text { get; } = new("SafetyEvaluation.EditTwoChannel.MaxT1Channel2");
        public ProgramText MttfdCircuitText { get; } = new("SafetyEvaluation.EditTwoChannel.MttfdCircuit");
        public ProgramText MttfdChannel1Text { get; } = new("SafetyEvaluation.EditTwoChannel.MttfdChannel1");
        public ProgramText MttfdChannel2Text { get; } = new("SafetyEvaluation.EditTwoChannel.MttfdChannel2");
        /// <summary>
        /// The name and PFHd captions use keys from the EditGroup namespace rather than
        /// EditTwoChannel.
        /// </summary>
        public ProgramText NameText { get; } = new("SafetyEvaluation.EditGroup.GroupName");
        public ProgramText PfhdText { get; } = new("SafetyEvaluation.EditGroup.SpecificSafetyValues.Pfh");
        public ProgramText SpecificSafetyValuesText { get; } = new("SafetyEvaluation.EditTwoChannel.SpecificSafetyValues");
        public ProgramText TestIntervalT2Channel1Text { get; } = new("SafetyEvaluation.EditTwoChannel.TestIntervalT2Channel1");
        public ProgramText TestIntervalT2Channel2Text { get; } = new("SafetyEvaluation.EditTwoChannel.TestIntervalT2Channel2");

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTwoChannelGroupViewModel"/> class.
        /// </summary>
        /// <param name="group">The two-channel group to edit.</param>
        /// <param name="explorer">The tree structure.</param>
        /// <param name="navigation">The viewmodel for the navigation module</param>
        /// <param name="selectionProvider">The selection provider</param>
        /// <param name="localization">The localization</param>
        /// <param name="safetyValuesDialogService">The safety values dialog service</param>
        /// <param name="useCaseDialogService">The use case dialog service</param>
        /// <param name="cultureProvider">The culture provider</param>
        /// <param name="translatorFactory">The translator factory</param>
        /// <param name="messageViewer">The message viewer.</param>
        public EditTwoChannelGroupViewModel(
            TwoChannelGroup group,
            ISafetyEvaluationExplorer explorer,
            Navigation.ViewModels.NavigationViewModel navigation,
            ISelectionProvider selectionProvider,
            ILocalization localization,
            ISafetyValuesDialogService safetyValuesDialogService,
            IUseCaseSelectionDialogService useCaseDialogService,
            ICultureProvider cultureProvider,
            ITranslatorFactory translatorFactory,
            IMessageViewer messageViewer,
            IPluginPopupService popupService,
            IReadOnlyGraph graph)
            : base(explorer, navigation, cultureProvider)
        {
            _popupService = popupService;
            _group = group;
            _translatorFactory = translatorFactory;
            _cultureProvider = cultureProvider;
            _kernel = new CalculationKernel();
            _localization = localization;
            // The model must exist before the value getters and the safety-values block below run,
            // since all of them read from it.
            _model = new EditTwoChannelModel(explorer.Root, group);
            _formatter = new ResultFormatter(cultureProvider);

            // The visitor is run from the explorer root, so the whole tree is visited to locate
            // the function containing this group.
            FindParentFunctionVisitor findParentVisitor = new FindParentFunctionVisitor(group);
            Explorer.Root.Accept(findParentVisitor);
            Function parentFunction = findParentVisitor.Parent;

            // The level indicator and the safety layout both receive the same parent function
            // found above.
            LevelIndicator = new LevelIndicatorViewModel(messageViewer, parentFunction);

            SafetyLayout = new SafetyLayoutViewModel(explorer, selectionProvider, navigation, parentFunction,
                localization, _group, safetyValuesDialogService, useCaseDialogService, graph, _cultureProvider);

            // When the model has no computed safety values, Pfhd stays null and SafetyLevel and
            // SafetyClaimLevel are not assigned here.
            if (_model.SafetyValues != null)
            {
                // Pfhd is a get-only property, so this string keeps its constructor value even
                // after EditSafetyValues raises a change for all properties.
                Pfhd = _model.SafetyValues.Pfhd.ToExponentialString(Culture);
                // Under IEC 62061 the level shown is the SIL; under any other standard it is the
                // PL.
                SafetyLevel = _model.Standard == SafetyStandard.Iec62061
                    ? localization.For(_model.SafetyValues.Sil).Text
                    : localization.For(_model.SafetyValues.Pl).Text;
                // The SIL claim level is shown whatever the standard, taken from GetSilCl on the
                // circuit values.
                SafetyClaimLevel = localization.For(_model.SafetyValues.GetSilCl()).Text;
            }
        }

        /// <summary>
        /// Gets the architectural constraints text.
        /// </summary>
        public string ArchitecturalConstraints
        {
            get
            {
                // The null-conditional chain also covers a null model; in that case the caption
                // gets empty text instead of a lookup.
                if (_model?.SafetyValues?.ArchitecturalConstraints is null)
                    return "";

                // The constraint value's string form is appended to a fixed prefix to build the
                // text key, so every value needs a matching localized entry.
                return GetText(
                    $"SafetyEvaluation.SafetyValues.ArchitecturalConstraint.{_model.SafetyValues.ArchitecturalConstraints}");
            }
        }

        /// <summary>
        /// Gets the architecture category text.
        /// </summary>
        public string ArchitectureCategory => CategoryText(_model.SafetyValues);

        /// <summary>
        /// Gets the Safety Values CCF factor text
        /// </summary>
        public string CcfFactor => GetCcfFactorText(_model.SafetyValues);

        /// <summary>
        /// Gets the Safety Values CCF points text
        /// </summary>
        public string CcfPoints => GetCcfPointsText(_model.SafetyValues);

        /// <summary>
        /// Gets the Safety Values diagnostic coverage of circuit text.
        /// </summary>
        public string DcCircuit => GetDcText(_model.SafetyValues, Culture);

        /// <summary>
        /// Gets the Safety Values diagnostic coverage of channel 1 text.
        /// </summary>
        public string DcChannel1 => GetDcText(_group.Dc1, _group.Dc1EstimationSettings, Culture);

        /// <summary>
        /// Gets the Safety Values diagnostic coverage of channel 2 text.
        /// </summary>
        public string DcChannel2 => GetDcText(_group.Dc2, _group.Dc2EstimationSettings, Culture);

        /// <summary>
        /// Gets the default group name.
        /// </summary>
        public ProgramText DefaultGroupName => new($"SafetyEvaluation.EditGroup.{_group.SubsystemType}.DefaultGroupName");

        /// <summary>
        /// Gets the description text.
        /// </summary>
        public string Description
        {
            get => _group.Description;
            set
            {
                // Skipping equal values keeps Explorer.Updated and the change notification from
                // firing when nothing changed.
                if (_group.Description == value)
                    return;

                _group.Description = value;
                // The explorer is told about the change before the view is notified, so tree
                // listeners see the new description first.
                Explorer.Updated();
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Gets the edit safety values text.
        /// </summary>
        public ProgramText EditSafetyValuesText => new("SafetyEvaluation.EditGroup.EditSafetyValues");

        /// <summary>
        /// Gets the edit special safety text.
        /// </summary>
        public ProgramText EditSpecialValueText => new("SafetyEvaluation.EditGroup.EditSpecialValue");

        /// <summary>
        /// Gets a value indicating whether the configurator is using the Iec standard.
        /// </summary>
        public bool IsIecStandard => _model.Standard == SafetyStandard.Iec62061;

        /// <summary>
        /// Gets a value indicating whether the group is a detection group.
        /// </summary>
        public bool IsDetectionGroup => _model.SubsystemType == SubsystemType.Detection;

        /// <summary>
        /// Gets a value indicating whether the configurator is using the Iso standard.
        /// </summary>
        public bool IsIsoStandard => _model.Standard == SafetyStandard.Iso138491;

        /// <summary>
        /// Gets the LambdaD text for channel 1.
        /// </summary>
        public string LambdaD1 => LambdaDText(_model.TopSafetyValues);

        /// <summary>
        /// Gets the LambdaD text for channel 2.
        /// </summary>
        public string LambdaD2 => LambdaDText(_model.BottomSafetyValues);

        /// <summary>
        /// Gets the B10D and maximum usages text for channel 1.
        /// </summary>
        public string MaxChannel1
        {
            get
            {
                // Returns null rather than empty text when channel 1 has no values or no B10D, so
                // the caller can tell "not applicable" apart from a failed calculation, which
                // gives empty text.
                if (_model.TopSafetyValues == null || _model.TopSafetyValues.B10D == 0)
                    return null;

                return WearRelatedServiceLifeText(_model.TopSafetyValues);
            }
        }

        /// <summary>
        /// Gets the B10D and maximum usages text for channel 2.
        /// </summary>
        public string MaxChannel2
        {
            get
            {
                // Same rule as MaxChannel1, applied to the bottom channel's values.
                if (_model.BottomSafetyValues == null || _model.BottomSafetyValues.B10D == 0)
                    return null;

                return WearRelatedServiceLifeText(_model.BottomSafetyValues);
            }
        }

        /// <summary>
        /// Gets the maximum usages text for channel 1.
        /// </summary>
        public string MaxT1Channel1 => T1Text(_model.TopSafetyValues);

        /// <summary>
        /// Gets the maximum usages text for channel 2.
        /// </summary>
        public string MaxT1Channel2 => T1Text(_model.BottomSafetyValues);

        /// <summary>
        /// Gets the mttfd of circuit text.
        /// </summary>
        public string MttfdCircuit => MttfdText(_model.SafetyValues);

        /// <summary>
        /// Gets the mttfd of channel 1 text.
        /// </summary>
        public string MttfdChannel1 => MttfdText(_model.TopSafetyValues);

        /// <summary>
        /// Gets the mttfd of channel 2 text.
        /// </summary>
        public string MttfdChannel2 => MttfdText(_model.BottomSafetyValues);

        /// <summary>
        /// Gets the group name.
        /// </summary>
        public string Name
        {
            get => _group.Name;
            set
            {
                // The guard compares the raw input, so clearing an already-default name still
                // rewrites the default and notifies.
                if (_group.Name == value)
                    return;

                // A null or empty name is replaced with the localized default for the subsystem
                // type; for a Detection group the key is
                // SafetyEvaluation.EditGroup.Detection.DefaultGroupName.
                _group.Name = string.IsNullOrEmpty(value)
                    ? DefaultGroupName.Text
                    : value;
                // Like Description, the explorer is updated before the property change is raised.
                Explorer.Updated();
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Gets the Pfhd (average probability of failure per hour) text.
        /// </summary>
        public string Pfhd { get; }

        /// <summary>
        /// Gets the remove text.
        /// </summary>
        public ProgramText RemoveText => new("SafetyEvaluation.EditGroup.RemoveText");
        public ProgramText ConnectionText => new("SafetyEvaluation.EditGroup.Connection");


        /// <summary>
        /// Gets the safety class/category.
        /// </summary>
        public string SafetyClaimLevel { get; }

        /// <summary>
        /// Gets the safety class/category text.
        /// </summary>
        public ProgramText SafetyClaimLevelText =>
            new("SafetyEvaluation.EditGroup.SpecificSafetyClaimValues.Sil");
        
        /// <summary>
        /// Gets the text of specific safety values for safety level. 
        /// </summary>
        public ProgramText SafetyLevelText
        {
            get
            {
                // Picks the caption that matches SafetyLevel as set in the constructor: SIL
                // wording for IEC 62061, PL wording otherwise.
                if (_model.Standard == SafetyStandard.Iec62061)
                {
                    return new ProgramText(
                        "SafetyEvaluation.EditTwoChannel.SpecificSafetyValues.Sil");
                }

                return new ProgramText(
                    "SafetyEvaluation.EditTwoChannel.SpecificSafetyValues.Pl");
            }
        }

        /// <summary>
        /// Gets the test interval T2 for channel 1 text.
        /// </summary>
        public string TestIntervalT2Channel1 => T2Text(_model.TopSafetyValues);

        /// <summary>
        /// Gets the test interval T2 for channel 2 text.
        /// </summary>
        public string TestIntervalT2Channel2 => T2Text(_model.BottomSafetyValues);

        /// <inheritdoc />
        protected override bool CanEditSafetyValues()
        {
            // Safety values can be edited only when both the top and the bottom channel report all
            // their entries filled.
            return _group.BottomChannel.AllFilled() && _group.TopChannel.AllFilled();
        }

        /// <inheritdoc />
        internal override bool CanEditHierarchyLevelAndSafetyValues() => false;

        /// <summary>
        /// Maps the ISO architecture category to localized text; a null input or
        /// ArchitectureIso.None gives empty text.
        /// </summary>
        private string CategoryText(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null ||
                safetyValues.ArchitectureIso == ArchitectureIso.None)
            {
                return string.Empty;
            }

            // The enum member name becomes the last part of the text key.
            return GetText(
                $"SafetyEvaluation.SafetyValues.ArchitectureIso.{safetyValues.ArchitectureIso}");
        }

        /// <inheritdoc />
        protected override void EditSafetyValues()
        {
            // A new dialog view model is built on each call and filled from the group under the
            // current standard.
            TwoChannelSafetyValuesDialogViewModel dialogViewModel = new(_popupService, _cultureProvider, _translatorFactory);
            
            dialogViewModel.SetSafetyValues(_group, _model.Standard);

            // The popup shows only a cancel header button and no footer buttons; the dialog's
            // create command is its single custom action, and closing goes through the dialog's
            // own close command.
            PopupDefinition definition = new()
            {
                Content = dialogViewModel,
                HeaderButtons = PopupHeaderButtons.CancelButton,
                Buttons = PopupFooterButtons.None,
                CloseCommand = dialogViewModel.CloseCommand,
                CustomCommands = {dialogViewModel.CreateCommandDefinition},
                TitleTextId = "SafetyEvaluation.SafetyValues.AddDialogTitle"
            };
            _popupService.ShowModal(definition);
            // These steps run after ShowModal returns; the explorer is marked updated whether or
            // not the dialog changed anything.
            Explorer.Updated();
            // Passing null raises a change for every property, so the view re-reads all the
            // computed getters; Pfhd and the level strings still keep their constructor values.
            OnPropertyChanged(null);
        }

        /// <inheritdoc />
        protected override void EditHierarchyLevelAndSafetyValues()
        {
            // Not implemented
        }

        private string GetCcfFactorText(Calculation.SafetyValues safetyValues)
        {
            // A null input or CcfFactors.None gives empty text, which hides the factor.
            if (safetyValues == null || safetyValues.CcfFactor == CcfFactors.None)
                return "";
            
            // Starts with the localized text for the factor's enum name.
            StringBuilder stringBuilder =
                new StringBuilder(_localization.GetText($"SafetyEvaluation.SafetyValues.CcfFactor.{safetyValues.CcfFactor}"));

            // Selected estimation options follow after a blank line, one per line, each as "option
            // text: yes text".
            if (safetyValues.CcfFactorEstimationSettings != null && safetyValues.CcfFactorEstimationSettings.SelectedOptions.Any())
            {
                stringBuilder.Append("\n\n");

                foreach (string optionId in safetyValues.CcfFactorEstimationSettings.SelectedOptions)
                {
                    stringBuilder.AppendLine($"{GetText(optionId)}: {GetText("SafetyEvaluation.Report.Details.Component.CcfFactorOptionYes")}");
                }
            }

            // The percent sign goes after the whole built text, so when options are listed it
            // comes after the last option line; with no options the result is the factor text
            // followed by "%".
            return stringBuilder + "%";
        }

        /// <summary>
        /// Unlike the factor text, a null input gives null, and there is no None check: any
        /// CcfPoints value is turned into a text key.
        /// </summary>
        private string GetCcfPointsText(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null)
                return null;

            StringBuilder stringBuilder =
                new StringBuilder(_localization.GetText($"SafetyEvaluation.SafetyValues.CcfPoint.{safetyValues.CcfPoints}"));
            
            if (safetyValues.CcfPointsEstimationSettings != null && safetyValues.CcfPointsEstimationSettings.SelectedOptions.Any())
            {
                stringBuilder.Append("\n\n");

                foreach (string optionId in safetyValues.CcfPointsEstimationSettings.SelectedOptions)
                {
                    // Each selected option is listed as "option text: yes text" on its own line.
                    stringBuilder.AppendLine($"{GetText(optionId)}: {GetText("SafetyEvaluation.Report.Details.Component.CcfPointsOptionYes")}");
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the per-channel DC text from the group's raw integer coverage and that channel's
        /// estimation settings.
        /// </summary>
        private string GetDcText(
            int dc,
            DcEstimationSettings dcEstimationSettings,
            CultureInfo culture)
        {
            // "F0" prints the integer with no decimals in the given culture, so a coverage of 90
            // gives "90%".
            StringBuilder stringBuilder = new StringBuilder(dc.ToString("F0", culture) + "%");

            // The selected estimation options are appended after a blank line as localized texts,
            // one per line.
            if (dcEstimationSettings != null && dcEstimationSettings.SelectedOptions.Any())
            {
                stringBuilder.Append("\n\n");

                foreach (string optionId in dcEstimationSettings.SelectedOptions)
                {
                    stringBuilder.AppendLine(GetText(optionId));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Circuit-level overload: it reads Dc and DcEstimationSettings from the combined safety
        /// values and returns empty text when they are null.
        /// </summary>
        private string GetDcText(Calculation.SafetyValues twoChannelSafetyValues, CultureInfo culture)
        {
            if (twoChannelSafetyValues == null)
                return string.Empty;

            StringBuilder stringBuilder = new StringBuilder(twoChannelSafetyValues.Dc.ToString("F0", culture) + "%");

            if (twoChannelSafetyValues.DcEstimationSettings != null && twoChannelSafetyValues.DcEstimationSettings.SelectedOptions.Any())
            {
                stringBuilder.Append("\n\n");

                foreach (string optionId in twoChannelSafetyValues.DcEstimationSettings.SelectedOptions)
                {
                    stringBuilder.AppendLine(GetText(optionId));
                }
            }

            return stringBuilder.ToString();
        }

        private string GetText(string textId)
        {
            return _localization.GetText(textId);
        }

        /// <summary>
        /// NaN marks an uncomputed LambdaD, and it is shown as empty text instead of being
        /// formatted.
        /// </summary>
        private string LambdaDText(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null || double.IsNaN(safetyValues.LambdaD))
                return string.Empty;

            return _formatter.FormatResult(safetyValues.LambdaD);
        }

        private string MttfdText(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null || double.IsNaN(safetyValues.Mttfd))
                return string.Empty;

            // The MTTFd is formatted as a duration with 2 passed as the second argument, then
            // inserted as the single placeholder of the shared TmT1Format text.
            string formattedMttfd = _formatter.Duration(safetyValues.Mttfd, 2);
            return string.Format(new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format")
                .Text, formattedMttfd);
        }

        /// <summary>
        /// Static, so it cannot use the view model's Culture or formatter; string.Format without a
        /// provider writes T1 in the current thread culture.
        /// </summary>
        private static string T1Text(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null || double.IsNaN(safetyValues.T1))
                return string.Empty;

            // The raw T1 number fills the same TmT1Format placeholder that MTTFd and wear-related
            // service life use.
            return string.Format(new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format").Text,
                safetyValues.T1);
        }

        private string T2Text(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null || double.IsNaN(safetyValues.T2))
                return string.Empty;

            // T2 is written with no decimals, followed by a space and the localized frequency
            // unit; with FrequencyTimeSpan.None, T2 = 12 gives "12 " with an empty unit.
            return $"{safetyValues.T2:F0} {(safetyValues.T2Frequency == FrequencyTimeSpan.None ? "" : GetText(FrequencyTimeSpanHelper.GetTextId(safetyValues.T2Frequency)))}";
        }

        /// <summary>
        /// Derives the wear-related service life of one channel from its B10D and its T2 rate.
        /// </summary>
        private string WearRelatedServiceLifeText(Calculation.SafetyValues safetyValues)
        {
            if (safetyValues == null || safetyValues.B10D == 0)
                return string.Empty;

            // T2 is taken as a count of operations per 365 days, so T2 = 12 becomes a frequency of
            // 12 per year for the kernel's B10D calculation.
            Result<double> result = _kernel.WearRelatedServiceLifeFromB10d(new B10D(safetyValues.B10D),
                new Frequency(safetyValues.T2, TimeSpan.FromDays(365)));

            // A failed kernel result gives empty text, not an error.
            if (!result.Success)
            {
                return string.Empty;
            }

            string formattedTime = _formatter.Duration(result.Value, 2);
            return string.Format(new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.TmT1Format").Text,
                formattedTime);
        }

        /// <summary>
        /// Groups edited through this view cannot be removed from it.
        /// </summary>
        protected override bool CanRemove()
        {
            return false;
        }
        
        public override void Reset()
        {
            // The safety layout child is reset before the base reset runs.
            SafetyLayout.Reset();
            base.Reset();
        }
    }
}

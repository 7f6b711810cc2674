/*
 * Builds the report details entry for one device group of a safety function: a title, a rendered
 * picture of the group's layout symbol, and three lists of label/value rows. The constructor
 * stores its dependencies first, because the graphic helper and the safety-values helper read
 * those fields while construction is still running. An edit-group view model supplies the computed
 * result values and the product data. A safety-values dialog view model, filled from the group's
 * article, supplies the entered safety parameters, and each visible option in it becomes one row.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;
using Cyravex.Plugin;
using System;
using System.Linq;
using System.Text;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects
{
    /// <summary>
    /// Title, Graphic, GetText, the three row lists and their titles are not declared here, so they
    /// come from DetailsComponentObject.
    /// </summary>
    public class DetailsDeviceObject : DetailsComponentObject
    {
        /// <summary>
        /// These constructor arguments are kept in fields because the private helpers below run
        /// during construction: the graph, group, function, standard and renderer feed the graphic,
        /// and the explorer, culture provider and translator factory feed the safety-values view
        /// model.
        /// </summary>
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly Business.Model.Function _function;
        private readonly Group _group;
        private readonly IControlRenderer _renderer;
        private readonly SafetyStandard _standard;
        private readonly IReadOnlyGraph _graph;
        private readonly ICultureProvider _cultureProvider;
        private readonly ITranslatorFactory _translatorFactory;

        public DetailsDeviceObject(Business.Model.Function function,
                                   Group           group,
                                   SafetyStandard  standard,
                                   IControlRenderer renderer,
                                   ISafetyEvaluationExplorer explorer,
                                   ISelectionProvider selection,
                                   IReadOnlyGraph graph,
                                   ICultureProvider cultureProvider,
                                   ITranslatorFactory translatorFactory,
                                   IMessageViewer    messageViewer,
                                   ILocalization     localization,
                                   bool              showStatus = true) : base(cultureProvider, localization)
        {
            // The fields are assigned before Title and Graphic are set because GetComponentGraphic
            // and CreateSafetyValuesDialogViewModel read them; setting them later would leave
            // those helpers working on null fields.
            _cultureProvider = cultureProvider;
            _graph = graph;
            _translatorFactory = translatorFactory;
            _function = function;
            _group = group;
            _standard = standard;
            _renderer = renderer;
            _explorer = explorer;

            Title = group.Name;
            // The graphic is rendered once, here, into a byte array; showStatus is passed through
            // to the layout control's ShowStatus.
            Graphic = GetComponentGraphic(showStatus);

            // This view model is built with several null dependencies and is only read: its
            // SafetyLevel, SafetyClaimLevel, Pfhd, product options and Description fill the result
            // and component rows.
            var editViewModel = new EditGroupViewModel(group, explorer, null, selection,
                                                       Localization, null, null,
                                                       new InsertSafetyArticlesModelFactory(), graph, cultureProvider, messageViewer);
            // This call looks up the group's article through _graph, so it must come after the
            // fields are assigned.
            var safetyValuesDialogViewModel = CreateSafetyValuesDialogViewModel();

            ResultInfosTitle = GetText("SafetyEvaluation.Report.Details.Component.Result");
            // IEC 62061 reports both SIL and max SIL, ISO 13849-1 reports only PL, and any other
            // standard gets no level row; the PFH row after this block is added for every
            // standard.
            if (standard == SafetyStandard.Iec62061)
            {
                ResultInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Sil"),    editViewModel.SafetyLevel));
                ResultInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.MaxSil"), editViewModel.SafetyClaimLevel));
            }
            else if (standard == SafetyStandard.Iso138491)
                ResultInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Pl"), editViewModel.SafetyLevel));
            ResultInfos.Add(new       InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Pfh"), editViewModel.Pfhd));

            ComponentInfosTitle = GetText("SafetyEvaluation.Report.Details.Component.ComponentInfosTitle");
            // A group counts as channel 1 when the top channel of any two-channel group contains
            // it, matched by Id with null entries skipped, and as channel 2 when a bottom channel
            // does. If both hold, channel 1 wins, and a group in neither channel gets no channel
            // row at all.
            var twoChannelGroups = _function.AllGroups.OfType<TwoChannelGroup>().ToList();
            var group1 = twoChannelGroups.Any(x => x.TopChannel.ContainsGroup(g => g?.Id         == group.Id));
            var group2 = twoChannelGroups.Any(x => x.BottomChannel.ContainsGroup(g => g?.Id == group.Id));
            if (group1 || group2)
            {
                var              text    = group1 ? "SafetyEvaluation.Report.Details.Component.Channel.Channel1" : "SafetyEvaluation.Report.Details.Component.Channel.Channel2";
                ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Channel"), GetText(text)));
            }
            // The manufacturer comes from the safety-values view model, while product group,
            // product name and description come from the edit view model.
            ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Manufacturer"), safetyValuesDialogViewModel.ManufacturerOption.Value));
            ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ProductGroup"), editViewModel.ProductGroupOption));
            ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ProductName"), editViewModel.ProductNameOption));
            // For a dummy article, GetMlfb prints the joined list of its safety articles in place
            // of the group's own Mlfb.
            ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Mlfb"), GetMlfb(group)));
            ComponentInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Description"), editViewModel.Description));


            // When no fault-rate calculation is selected, the constructor stops here.
            // SafetyInfosTitle then stays unset and no safety rows are added, while the result and
            // component rows are already complete.
            if (safetyValuesDialogViewModel.CalculationFaultRateOption.SelectedValue.Value == CalculationFaultrate.None)
                return;

            SafetyInfosTitle = GetText("SafetyEvaluation.Report.Details.Component.SafetyInfosTitle");
            // The selected enum value is appended to a resource-key prefix, so each enum member
            // needs a matching localized entry; the architecture, SIL, PL, CCF and other selection
            // rows below use the same pattern.
            var          calculationFaultRate    = GetText($"SafetyEvaluation.SafetyValues.CalculationFaultRate.{safetyValuesDialogViewModel.CalculationFaultRateOption.SelectedValue.Value}");
            SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.CalculationFaultRate"), calculationFaultRate));
            // The same architecture option is labelled Architecture under IEC 62061 and Category
            // under ISO 13849-1, and it appears only while the matching option is visible.
            if (standard == SafetyStandard.Iec62061)
            {
                if (safetyValuesDialogViewModel.IecArchitectureOption.IsVisible)
                {
                    var iecArchitecture = GetText($"SafetyEvaluation.SafetyValues.ArchitectureIec.{safetyValuesDialogViewModel.IecArchitectureOption.SelectedValue.Value}");
                    SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Architecture"), iecArchitecture));
                }
            }
            else if (standard == SafetyStandard.Iso138491)
            {
                if (safetyValuesDialogViewModel.IsoArchitectureOption.IsVisible)
                {
                    var isoArchitecture = GetText($"SafetyEvaluation.SafetyValues.ArchitectureIso.{safetyValuesDialogViewModel.IsoArchitectureOption.SelectedValue.Value}");
                    SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Category"), isoArchitecture));
                }
            }
            // From here on, each row appears only when its option is visible, so the dialog view
            // model's visibility rules decide which parameters the report lists.
            if(safetyValuesDialogViewModel.SilOption.IsVisible)
            {
                var maxSil = GetText($"SafetyEvaluation.SafetyIntegrityLevel.{safetyValuesDialogViewModel.SilOption.SelectedValue.Value}");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.MaxSil"), maxSil));
            }
            if(safetyValuesDialogViewModel.PlOption.IsVisible)
            {
                var pl = GetText($"SafetyEvaluation.PerformanceLevel.{safetyValuesDialogViewModel.PlOption.SelectedValue.Value}");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Pl"), pl));
            }
            // PFH is written in exponential form using the current culture's number format.
            if (safetyValuesDialogViewModel.PfhdOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Pfh"), safetyValuesDialogViewModel.PfhdOption.Value.ToExponentialString(cultureProvider.GetCurrentCulture())));
            if (safetyValuesDialogViewModel.B10Option.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.B10"), Formatter.FormatResult(safetyValuesDialogViewModel.B10Option.Value)));
            if (safetyValuesDialogViewModel.B10DOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.B10D"), Formatter.FormatResult(safetyValuesDialogViewModel.B10DOption.Value)));
            if (safetyValuesDialogViewModel.RatioOfDangerousFailuresOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.RatioOfDangerousFailures"), safetyValuesDialogViewModel.RatioOfDangerousFailuresOption.Value.ToString()));
            if(safetyValuesDialogViewModel.TestIntervalT2Option.IsVisible)
            {
                var unitText = GetText($"SafetyEvaluation.SafetyValues.TimeSpan.{safetyValuesDialogViewModel.TestIntervalT2Option.SelectedTimeSpan.Value}");
                // Amount is cast to int, so any fractional part is dropped before the number is
                // joined with the localized unit name.
                var value    = $"{(int)safetyValuesDialogViewModel.TestIntervalT2Option.Value.Amount} {unitText}";
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.TestIntervallT2"), value));
            }
            // The T1 row is always followed by exactly one replacement row: it uses T1 itself
            // unless the wear-related life is visible and shorter.
            if (safetyValuesDialogViewModel.MaxServiceLifetimeT1Option.IsVisible)
            {
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.MaxServiceLifeTimeT1"), safetyValuesDialogViewModel.MaxServiceLifetimeT1Option.Value.ToString()));
                if (safetyValuesDialogViewModel.WearRelatedServiceLifeDisplayOption.IsVisible)
                {
                    var maxServiceLifeTime = safetyValuesDialogViewModel.MaxServiceLifetimeT1Option.Value;
                    var wearRelatedService = safetyValuesDialogViewModel.WearRelatedServiceLifeOption.Value;
                    SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.WearServiceLifeTimeT10d"), safetyValuesDialogViewModel.WearRelatedServiceLifeDisplayOption.Value));
                    // The replacement row shows whichever life ends first. With a wear-related
                    // value of 8 and T1 of 20, 8 < 20 holds, so the T10d display text is printed;
                    // with 25 against 20, or with equal values, T1 is printed.
                    if(wearRelatedService < maxServiceLifeTime)
                        SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ReplaceComponentsT10d"), safetyValuesDialogViewModel.WearRelatedServiceLifeDisplayOption.Value));
                    else
                        SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ReplaceComponentsT1"), safetyValuesDialogViewModel.MaxServiceLifetimeT1Option.Value.ToString()));
                } 
                else
                    SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ReplaceComponentsT1"), safetyValuesDialogViewModel.MaxServiceLifetimeT1Option.Value.ToString()));
            }
            if (safetyValuesDialogViewModel.DcOption.IsVisible)
            {
                var    value       = safetyValuesDialogViewModel.DcOption.Value;
                var    stringValue = new StringBuilder(value.ToString());
                // The DC value is followed by a blank line and then one localized line for each
                // selected estimation option; with no settings, or with none selected, only the
                // value is printed.
                if (safetyValuesDialogViewModel.DcOption.EstimationSettings is { } estimationSettings &&
                    estimationSettings.SelectedOptions.Any())
                {
                    stringValue.Append("\n\n");
                    foreach (string option in estimationSettings.SelectedOptions)
                    {
                        stringValue.AppendLine(GetText(option));
                    }
                }
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Dc"), stringValue.ToString()));
            }
            if (safetyValuesDialogViewModel.WellTriedComponentsOption.IsVisible)
            {
                var value = safetyValuesDialogViewModel.WellTriedComponentsOption.Value ?
                    GetText("SafetyEvaluation.Report.Details.Component.WellTriedComponents.Yes"):
                    GetText("SafetyEvaluation.Report.Details.Component.WellTriedComponents.No");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.WellTriedComponents"), value));
            }
            if (safetyValuesDialogViewModel.CcfPointsOption.IsVisible)
            {
                // Each selected estimation option is listed as "option: text", always paired with
                // the same fixed yes text. The level text here is looked up through
                // Localization.GetText directly.
                var ccfValue = new StringBuilder(Localization.GetText($"SafetyEvaluation.SafetyValues.CcfPoint.{safetyValuesDialogViewModel.CcfPointsOption.SelectedValue.Value}"));

                if (safetyValuesDialogViewModel.CcfPointsOption.EstimationSettings is { } estimationSettings &&
                    estimationSettings.SelectedOptions.Any())
                {
                    ccfValue.Append("\n\n");
                    foreach (string option in estimationSettings.SelectedOptions)
                    {
                        ccfValue.AppendLine($"{GetText(option)}: {GetText("SafetyEvaluation.Report.Details.Component.CcfPointsOptionYes")}");
                    }
                }
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.CcfPoints"), ccfValue.ToString()));
            }
            if (safetyValuesDialogViewModel.CcfFactorOption.IsVisible)
            {
                // This is built the same way as the CCF points row, with the factor's selected
                // level first and then the selected options, each paired with the factor's yes
                // text.
                var ccfFactor = new StringBuilder(GetText($"SafetyEvaluation.SafetyValues.CcfFactor.{safetyValuesDialogViewModel.CcfFactorOption.SelectedValue.Value}"));

                if (safetyValuesDialogViewModel.CcfFactorOption.EstimationSettings is { } estimationSettings &&
                    estimationSettings.SelectedOptions.Any())
                {
                    ccfFactor.Append("\n\n");
                    foreach (string option in estimationSettings.SelectedOptions)
                    {
                        ccfFactor.AppendLine($"{GetText(option)}: {GetText("SafetyEvaluation.Report.Details.Component.CcfFactorOptionYes")}");
                    }
                }
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.CcfFactor"), ccfFactor.ToString()));
            }
            if (safetyValuesDialogViewModel.ArchitecturalConstraintsOption.IsVisible)  
            {
                var constraint = GetText($"SafetyEvaluation.SafetyValues.ArchitecturalConstraint.{safetyValuesDialogViewModel.ArchitecturalConstraintsOption.SelectedValue.Value}");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.ArchitecturalConstraints"), constraint));
            }
            // Both this row and the MTTFd duration row further down depend on MttfdOption being
            // visible, while the text printed here comes from MttfdOfTestingChannelOption's
            // selected value.
            if (safetyValuesDialogViewModel.MttfdOption.IsVisible)
            {
                var mttfd = GetText($"SafetyEvaluation.SafetyValues.TestingChannelMttfd.{safetyValuesDialogViewModel.MttfdOfTestingChannelOption.SelectedValue.Value}");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.MttfdTestingChannel"), mttfd));
            }
            if (safetyValuesDialogViewModel.SafeStateOption.IsVisible)
            {
                var safeState = GetText($"SafetyEvaluation.SafetyValues.SafeStateViaTestingChannel.{safetyValuesDialogViewModel.SafeStateOption.SelectedValue.Value}");
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.SafeStateViaTestingChannel"), safeState));
            }
            if (safetyValuesDialogViewModel.LambdaDOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.LambdaD"), Formatter.FormatResult(safetyValuesDialogViewModel.LambdaDOption.Value)));
            // MTTFd, MTBF and MTTF all go through Formatter.Duration with the same second
            // argument, so the three durations print alike.
            if (safetyValuesDialogViewModel.MttfdOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Mttfd"), Formatter.Duration(safetyValuesDialogViewModel.MttfdOption.Value, 2)));
            if (safetyValuesDialogViewModel.MtbfOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Mtbf"), Formatter.Duration(safetyValuesDialogViewModel.MtbfOption.Value, 2)));
            if (safetyValuesDialogViewModel.MttfOption.IsVisible)
                SafetyInfos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Details.Component.Mttf"), Formatter.Duration(safetyValuesDialogViewModel.MttfOption.Value, 2)));
        }


        /// <summary>
        /// Builds the symbol control that the renderer draws. It is labelled with the equipment
        /// identifier, takes HasError from the function's HasRequiredLevel check for this group's
        /// article under the report's standard, and carries over the subsystem type. The renderer
        /// calls it through a delegate, and each call passes a new Persistence instance.
        /// </summary>
        private SafetyLayoutComponent CreateSafetyLayoutControl(bool showStatus = true)
        {
            var safetyLayoutComponent = new SafetyLayoutComponent
            {
                Text = _group.EquipmentIdentifier
            };

            // The article is passed on to HasRequiredLevel as the graph returns it, without a null
            // check here.
            var article = _graph.GetArticle(_group.ArticleId);

            safetyLayoutComponent.HasError = _function.HasRequiredLevel(article, _standard, _group, new Persistence());

            safetyLayoutComponent.ShowStatus = showStatus;
            safetyLayoutComponent.SubsystemType = _group.SubsystemType;

            return safetyLayoutComponent;
        }

        /// <summary>
        /// Returns a view model that stays unfilled when the group has no article or when the
        /// service returns no values. Values are copied in only when they are of the concrete
        /// SafetyValues type; any other ISafetyValuesBase result also leaves the view model
        /// unfilled.
        /// </summary>
        private SafetyValuesDialogViewModel CreateSafetyValuesDialogViewModel()
        {
            var safetyValuesViewModel = new SafetyValuesDialogViewModel(null, _cultureProvider, null, _translatorFactory, null);
            var article = _graph.GetArticle(_group.ArticleId);
            if (article == null)
            {
                return safetyValuesViewModel;
            }
            ISafetyValuesBase safetyValues = null;
            // The service looks up the group's values using the explorer's VdmaCollection together
            // with the graph.
            var               service      = new SafetyValuesService(_explorer.VdmaCollection, _graph);
            safetyValues = service.GetSafetyValues(_group);

            if (safetyValues == null)
            {
                return safetyValuesViewModel;
            }
            if ( safetyValues is Business.Calculation.SafetyValues)
                safetyValuesViewModel.SetSafetyValues(safetyValues as Business.Calculation.SafetyValues);
            return safetyValuesViewModel;
        }

        /// <summary>
        /// The renderer receives a factory rather than a finished control, so the control is
        /// created inside the render call; 96d is passed through unchanged as the renderer's second
        /// argument.
        /// </summary>
        private byte[] GetComponentGraphic(bool showStatus = true)
        {
            return _renderer.RenderToByteArray(() => CreateSafetyLayoutControl(showStatus), 96d);
        }

        /// <summary>
        /// For a dummy article the order number is the comma-joined list of its safety articles.
        /// Entries equal to "TALNEDOR_0000028" are dropped. All other articles, and groups without
        /// one, use group.Mlfb.
        /// </summary>
        private string GetMlfb(Group group)
        {
            var article = _graph.GetArticle(group.ArticleId);
            if (article == null)
                return group.Mlfb;
            if (!OtherDeviceAdapter.IsDummyArticle(article))
                return group.Mlfb;
            var concreteArticle = article.GetDevice();
            var mlfbList = new OtherDeviceAdapter().GetSafetyArticles(concreteArticle).Where(a => a.Mlfb != "TALNEDOR_0000028");
            // If the filter removes every entry, or the device has no safety articles, string.Join
            // returns an empty string and there is no fallback to group.Mlfb. For example, numbers
            // X1, the excluded one and X2 give "X1, X2".
            return string.Join(", ", mlfbList.Select(a => a.Mlfb));
            
        }
    }
}

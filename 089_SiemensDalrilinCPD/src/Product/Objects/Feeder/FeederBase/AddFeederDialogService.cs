/*
 * Shows a modal popup for adding a load feeder below an infeed and hands the user's choice back
 * through caller-supplied callbacks. ShowDialog builds the view model, adds a Create button bound
 * to the view model's command, and reports the dialog as cancelled unless the view model's
 * completion callback ran and Cancel did not. The IEC entry point then handles either the new-load
 * tab or the existing-load tab, and both ask for technical-preview acceptance before calling back.
 * The UL entry point only handles the new-load tab and never prompts. Both write the caller's
 * cancel flag on every path.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase
{
    class AddFeederDialogService : IAddFeederDialogService
    {
        /// <summary>
        /// Most of these services are only passed into each new view model. The text provider
        /// labels the Create button, the disclaimer service gates the callbacks, and the popup
        /// service opens and closes the dialog.
        /// </summary>
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
        private readonly ITextProvider m_TextProvider;
        private readonly IReadOnlyGraph m_Graph;
        private readonly ICpdFeatureService m_FeatureService;
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly ICpdServiceContainer m_ServiceContainer;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        private readonly IPluginPopupService m_PopupService;

        public AddFeederDialogService(
            IHybridStarterHelper hybridStarterHelper,
            ISinamicsLoadHelper sinamicsLoadHelper,
            ITextProvider textProvider,
            IReadOnlyGraph graph,
            ICpdFeatureService featureService,
            IDisclaimerService disclaimerService,
            ICpdServiceContainer serviceContainer,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            IPluginPopupService popupService)
        {
            m_HybridStarterHelper = hybridStarterHelper;
            m_SinamicsLoadHelper = sinamicsLoadHelper;
            m_TextProvider = textProvider;
            m_Graph = graph;
            m_FeatureService = featureService;
            m_DisclaimerService = disclaimerService;
            m_ServiceContainer = serviceContainer;
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_PopupService = popupService;
        }

        /// <summary>
        /// Sets wasCancelled to true if the popup ended without a confirmed Create, or if the user
        /// declined the technical-preview prompt. If the selected tab matches neither index, no
        /// callback runs and wasCancelled stays false.
        /// </summary>
        public void ShowAddIecFeederDialog(
            IInfeedIec infeed,
            IReadOnlyGroup infeedGroup,
            Action<CpdElectricalLoadType> newLoadSelectedCallback,
            Action<ArticlesSelectedResult> existingArticlesSelectedCallback,
            out bool wasCancelled)
        {
            AddFeederDialogViewModel vm = ShowDialog(infeed, infeedGroup, out wasCancelled);

            if (wasCancelled)
            {
                return;
            }

            // The view model exposes the tab indices, so this method compares against them rather
            // than against fixed numbers.
            if (vm.SelectedTabIndex == vm.NewLoadTabIndex)
            {
                HandleNewLoad(newLoadSelectedCallback, vm, out wasCancelled);
            }
            else if (vm.SelectedTabIndex == vm.ExistingLoadTabIndex)
            {
                HandleExistingLoads(existingArticlesSelectedCallback, vm, out wasCancelled);
            }
        }

        /// <summary>
        /// Only the new-load tab is handled here. If the existing-load tab is chosen, no callback
        /// runs and wasCancelled stays false. No disclaimer prompt is shown on this path.
        /// </summary>
        public void ShowAddUlFeederDialog(
            IInfeedUl infeed,
            IReadOnlyGroup infeedGroup,
            Action<CpdElectricalLoadType> newLoadSelectedCallback,
            out bool wasCancelled)
        {
            AddFeederDialogViewModel vm = ShowDialog(infeed, infeedGroup, out wasCancelled);

            if (wasCancelled)
            {
                return;
            }

            if (vm.SelectedTabIndex == vm.NewLoadTabIndex)
            {
                HandleNewLoadUl(newLoadSelectedCallback, vm);
            }
        }

        /// <summary>
        /// Returns the view model even when the dialog was cancelled, so callers must check
        /// wasCancelled before reading its selection.
        /// </summary>
        private AddFeederDialogViewModel ShowDialog(ICpdInfeed infeed, IReadOnlyGroup infeedGroup, out bool wasCancelled)
        {
            bool createClicked = false;

            // The last argument is the view model's completion callback. It closes this popup and
            // records that Create went through. Both local flags are captured by lambdas and read
            // only after ShowModal returns.
            AddFeederDialogViewModel contentViewModel = new AddFeederDialogViewModel(infeed,
                infeedGroup,
                m_HybridStarterHelper,
                m_SinamicsLoadHelper,
                m_TextProvider,
                m_Graph,
                m_FeatureService,
                m_DisclaimerService,
                m_ServiceContainer,
                m_MainCircuitEnvironmentIec,
                vm =>
                {
                    m_PopupService.Close(vm);
                    createClicked = true;
                });

            // Set only by the footer Cancel command below. Closing the popup in any other way
            // leaves both flags false.
            bool cancelClicked = false;

            // The footer offers only the built-in Cancel button, and Create is added separately as
            // a custom command.
            PopupDefinition popupDefinition = new PopupDefinition
            {
                TitleTextId = "AddNewLoadFeederProjectTreeCommandName",
                Content = contentViewModel,
                Buttons = PopupFooterButtons.Cancel,
                CancelCommand = new DelegateCommand(() => cancelClicked = true),
            };

            // The button runs the view model's CreateCommand, so that command decides what Create
            // does. Its label is localized through the text provider.
            CustomCommandDefinition createButtonDefinition = new(
                contentViewModel.CreateCommand,
                m_TextProvider.GetText("Create"));

            popupDefinition.CustomCommands.Add(createButtonDefinition);

            m_PopupService.ShowModal(popupDefinition);

            // Create completed with no Cancel gives false. Cancel pressed, or the popup closed
            // without the completion callback, gives true. If both flags are set, Cancel wins.
            wasCancelled = createClicked == false || cancelClicked;

            return contentViewModel;
        }

        private void HandleNewLoad(Action<CpdElectricalLoadType> newLoadSelectedCallback, AddFeederDialogViewModel vm, out bool wasCancelled)
        {
            // The prompt appears only when the chosen load type is a technical preview. Declining
            // reports the dialog as cancelled and skips the callback. The same text id is passed
            // for both prompt arguments.
            if (m_DisclaimerService.IsLoadTypeTechPreview(vm.SelectedLoadType)
                && m_DisclaimerService.PromptForTechnicalPreviewAcceptance("DisclaimerTechnicalPreviewFrequencyConverter", "DisclaimerTechnicalPreviewFrequencyConverter") == false)
            {
                wasCancelled = true;
                return;
            }

            newLoadSelectedCallback.Invoke(vm.SelectedLoadType);
            wasCancelled = false;
        }

        /// <summary>
        /// Static because it uses no instance state. The selected type is passed on without any
        /// disclaimer check.
        /// </summary>
        private static void HandleNewLoadUl(Action<CpdElectricalLoadType> newLoadSelectedCallback, AddFeederDialogViewModel vm)
        {
            newLoadSelectedCallback.Invoke(vm.SelectedLoadType);
        }

        private void HandleExistingLoads(Action<ArticlesSelectedResult> existingArticlesSelectedCallback,
            AddFeederDialogViewModel vm, out bool wasCancelled)
        {
            // Gathers the three kinds of selected articles into one result so the caller receives
            // them together in a single callback.
            var selectedArticlesResult = new ArticlesSelectedResult
            {
                SelectedHybridStarters = vm.GetSelectedHybridStarters(),
                SelectedPowerSupplies = vm.GetSelectedPowerSupplies(),
                SelectedFrequencyConverters = vm.GetSelectedFrequencyConverters()
            };

            // Prompts at most once, however many selected load types are technical previews,
            // because Any stops at the first match. If no load types are returned, there is no
            // prompt and the callback still runs.
            if (selectedArticlesResult.GetSelectedLoadTypes().Any(m_DisclaimerService.IsLoadTypeTechPreview)
                && m_DisclaimerService.PromptForTechnicalPreviewAcceptance("DisclaimerTechnicalPreviewFrequencyConverter", "DisclaimerTechnicalPreviewFrequencyConverter") == false)
            {
                wasCancelled = true;
                return;
            }

            existingArticlesSelectedCallback.Invoke(selectedArticlesResult);
            wasCancelled = false;
        }
    }
}

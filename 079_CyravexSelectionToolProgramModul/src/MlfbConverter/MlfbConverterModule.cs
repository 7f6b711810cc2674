/*
 * Runs the MLFB conversion step whenever the state machine enters a dialog state whose AppModule
 * is "MlfbConverter". On entry it takes the solution graph from the state's AdditionalInformation
 * and builds a MasterViewModel, whose Init fills the list of invalid entries. If that list is
 * empty, the relations are published at once. Otherwise the waiting popup is paused and the modal
 * dialog is shown. A Finished result publishes a ConvertMlfbsResultTechMessage carrying a
 * relations dictionary. Any other result publishes the message with null relations, and
 * OnConverterCancel then routes the state machine onward. _graph and _lastDialogState are stored
 * per entry and read later by the finish and cancel handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.MlfbConverter.ViewModels;
using Cyravex.SelectionTool.Program.Modules.MlfbConverter.Views;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.Text;
using Cyravex.Base.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.MlfbConverter
{
    public class MlfbConverterModule : IModule
    {
        #region Constants

        /// <summary>
        /// Text keys resolved through _textProvider for the title and body of the information popup
        /// shown on cancel.
        /// </summary>
        public const string ConverterCancelledText = "MlfbConverter.Cancelled.Text";
        public const string ConverterCancelledTitle = "MlfbConverter.Cancelled.Title";

        #endregion Constants

        #region Fields

        private readonly ICommercialService _commercialService;
	    private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
	    private readonly ILocaleAppComponent _localeAppComponent;
	    private readonly IMessenger _messenger;
        private readonly IPluginRepository _pluginRepository;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Set on each state entry and passed into every published ConvertMlfbsResultTechMessage,
        /// so the receiver gets the same graph it supplied.
        /// </summary>
        private ISolutionGraph _graph;
        /// <summary>
        /// Kept so OnConverterCancel can tell which background module and view to return to.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;
        private MasterViewModel _mlfbConverterMasterViewModel;
        /// <summary>
        /// Read from AdditionalInformation on each entry; when true, cancelling skips the
        /// information popup.
        /// </summary>
        private bool _hideCancelInformation;

        public MlfbConverterModule(ILocaleAppComponent localeAppComponent, IProductService productService, IMessenger messenger, IInfoWaitingPopUpService infoWaitingPopUpService, ICommercialService commercialService, 
            IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService, ITextProvider<string> textProvider, IPluginRepository pluginRepository)
        {
            _localeAppComponent = localeAppComponent;
            _productService = productService;
            _messenger = messenger;
            _infoWaitingPopUpService = infoWaitingPopUpService;
	        _commercialService = commercialService;
	        _stateMachineClientApplication = stateMachineClientApplication;
	        _popupService = popupService;
	        _textProvider = textProvider;
            _pluginRepository = pluginRepository;
        }

        #endregion Fields

        /// <summary>
        /// Disposes the view model and clears the field, so a second call does nothing.
        /// OnConverterFinish may still need the view model, so it reads the relations before
        /// calling this.
        /// </summary>
        private void DisposeConverterArea()
        {
            if (_mlfbConverterMasterViewModel is null)
                return;
			_mlfbConverterMasterViewModel.Dispose();
			_mlfbConverterMasterViewModel = null;
        }

        public void Initialize()
        {
            // The filter runs before the handler, and the handler repeats the AppModule check.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == "MlfbConverter");
        }

        private void OnConverterCancel()
        {
            DisposeConverterArea();

            if (!_hideCancelInformation)
            {
                var title = _textProvider.GetText(ConverterCancelledTitle);
                var msg = _textProvider.GetText(ConverterCancelledText);
                _popupService.ShowMessage(title, msg, PopupButtons.Ok, PopupIcon.Information);
            }

            // Null relations mark a cancel, whereas a finish always sends a dictionary, at worst
            // an empty one.
            _messenger.Publish(new ConvertMlfbsResultTechMessage(this, _graph, null));

            // The state machine returns to the background module only when one is named and it is
            // neither "OrderList" nor "ExportTasks". In every other case the application is put
            // back to waiting for input.
            if (!string.IsNullOrEmpty(_lastDialogState?.BackgroundAppModule) &&
                _lastDialogState.BackgroundAppModule != "OrderList" &&
                _lastDialogState.BackgroundAppModule != "ExportTasks")
            {
                // A View other than "Project" or "Portal" matches neither case, so no state
                // message is processed.
                switch (_lastDialogState.View)
                {
                    case "Project":
                        _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                        break;
                    case "Portal":
                        _stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                        break;
                }
            }
            else
            {
                _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
            }
        }

        private void OnConverterFinish(object resultResultInfos)
        {
            // ResultInfos from the popup is used when it is already a dictionary. If it is null or
            // some other type, the relations are read from the view model, and this must happen
            // before DisposeConverterArea clears it.
            var mlfbRelations = resultResultInfos as Dictionary<string, object>;

            if (resultResultInfos is not Dictionary<string, object>)
            {
                mlfbRelations = _mlfbConverterMasterViewModel?.GetMlfbRelations();
            }

            DisposeConverterArea();
            // If neither source gave a dictionary, an empty one is sent, so a finish never
            // publishes null.
            _messenger.Publish(new ConvertMlfbsResultTechMessage(this, _graph, mlfbRelations ?? new Dictionary<string, object>()));
        }

        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            if (null == state || state.AppModule != "MlfbConverter")
                return;

            // Stored before the graph check, so a failed entry still overwrites the previous
            // dialog state.
            _lastDialogState = state;

            // Accepts either the graph itself or a dictionary holding it under "Graph". Anything
            // else ends in the ArgumentException below.
            _graph = GetGraph(state);
            if (_graph is null)
                throw new ArgumentException("Invalid parameter - ISolutionGraph expected");

            // Computed per entry, so one call's flag does not carry over to the next.
            _hideCancelInformation = GetHideCancelInformation(state);

            _mlfbConverterMasterViewModel = new MasterViewModel(_graph, this._localeAppComponent, this._productService, this._commercialService, _pluginRepository);
            // Init runs the status extraction, and InvalidMlfbs is empty until it has run.
            _mlfbConverterMasterViewModel.Init();

            PopupResult result;
            if (_mlfbConverterMasterViewModel.InvalidMlfbs.Any())
            {
                // The waiting popup is paused while the modal dialog is open. It is resumed after
                // a finish and stopped after a cancel.
                _infoWaitingPopUpService.Pause();

                result = _popupService.ShowModal<MlfbConverterView>(_mlfbConverterMasterViewModel);
                // Only Finished counts as success. A null result, or the Exception state that the
                // dialog's cancel command closes with, takes the cancel path, and the relations
                // passed with that close are not used.
                if (result is not null && result.ResultState == PopupCloseStates.Finished)
                {
                    OnConverterFinish(result.ResultInfos);
                    _infoWaitingPopUpService.Resume();
                }
                else
                {
                    OnConverterCancel();
                    _infoWaitingPopUpService.StopWaitingPopUp();
                }
            }
            else
            {
                // With no invalid entries this yields an empty dictionary, which is published
                // without any dialog, and the waiting popup is left untouched.
                var r = _mlfbConverterMasterViewModel.GetMlfbRelations();
                OnConverterFinish(r);
            }
        }

        /// <summary>
        /// Returns true only when AdditionalInformation is a dictionary whose
        /// "HideCancelInformation" entry is a boxed bool true. For example, the string "true" or a
        /// missing key both give false.
        /// </summary>
        private static bool GetHideCancelInformation(ModuleInDialogSelectedState state)
        {
            if(state.AdditionalInformation is not Dictionary<string, object> additionalInfo)
                return false;

            if(!additionalInfo.ContainsKey("HideCancelInformation"))
                return false;

            var obj = additionalInfo["HideCancelInformation"];
            if (obj is bool b)
                return b;

            return false;
        }

        /// <summary>
        /// Any AdditionalInformation shape other than the graph itself or a dictionary containing
        /// "Graph" yields null. A "Graph" value of another type also yields null.
        /// </summary>
        private static ISolutionGraph GetGraph(ModuleInDialogSelectedState state)
        {
            if (state.AdditionalInformation is ISolutionGraph graph)
                return graph;

            if (state.AdditionalInformation is not Dictionary<string, object> additionalInfo)
                return null;

            if (additionalInfo.ContainsKey("Graph"))
                return additionalInfo["Graph"] as ISolutionGraph;
            return null;
        }
    }
}

/*
 * Builds and maintains the diagram of one IEC infeed: a source symbol, a main switch circuit
 * breaker, the connections between them, a horizontal infeed line, the load feeders and load
 * groups laid out left to right below that line, and an add button at the right end. InitInfeed
 * must run after construction, because each drawing step reads the Height and Width left by the
 * previous one. Paste, cut, delete, clone and the add dialog change the model through
 * m_InfeedHelper, usually inside a plugin command that supplies a graph, then update the views.
 * SetPropertiesToDisplay afterwards re-reads Infeed. Width changes are reported outward through
 * UpdateCircuitWidth and MoveInfeedsToRight.
 */
#region Using directives

using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static Siemens.Dalrilin.CPD.SLD.Common.SldConstants;
using CpdConstants = Siemens.Dalrilin.CPD.Common.Constants;
using IecInfeedComponentCreator = Siemens.Dalrilin.CPD.SLD.FactoryClasses.IecInfeedComponentCreator;
using MainCircuitIec = Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using SldIec = Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using UserDefinedLoadIec = Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;

#endregion Using directives

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// View model for infeed IEC
    /// </summary>
    public class InfeedIecViewModel : InfeedBaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Assigned only when the constructor gets a non-null infeed. Used for the add dialog, for
        /// copying and removing load feeders, and for re-reading the infeed model by its group.
        /// </summary>
        private readonly IInfeedIecHelper m_InfeedHelper;
        /// <summary>
        /// May be null, since the constructor parameter defaults to null. It is passed through
        /// unchanged to the feeder and load group view models.
        /// </summary>
        private readonly ICpdAssistant m_CpdAssistant;

        // This scope uses for not allowing to execute initiate feeders adding to infeed and others, while previous initiation was not finished.
        private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new ConcurrentSingleEntryScope();
        /// <summary>
        /// Created in CreateInfeedComponents and kept so SetPropertiesToDisplay can give it the
        /// re-read main switch model.
        /// </summary>
        private SldViewModelBase m_MainSwitchIecCircuitBreaker;
        /// <summary>
        /// Its output connection point anchors the first connection, so the breaker and the infeed
        /// line are placed relative to it.
        /// </summary>
        private SldViewModelBase m_InfeedSourceView;

        #endregion Private Fields

        #region Public Properties
        /// <inheritdoc cref="InfeedBaseModel.Infeed"/>
        public InfeedIecModel Infeed { get; set; }

        /// <inheritdoc cref="InfeedBaseViewModel.InfeedBase"/>
        public override InfeedBaseModel InfeedBase => Infeed;

        /// <summary>
        /// Gets the PasteSlds command, which is responsible for pasting load feeders from clipboard into infeed.
        /// </summary>
        public ICommand PasteSldsCommand => new DelegateCommand(PasteSldsCommandAction, CanPasteSldsCommandExecute);

        /// <summary>
        /// Gets the delete command, which is responsible for deleting infeed or feeders
        /// </summary>
        public ICommand DeleteCommand => new DelegateCommand<object>(DeleteCommandAction);

        /// <summary>
        /// Gets the clone command, which is responsible for cloning infeed
        /// </summary>
        public ICommand CloneCommand => new DelegateCommand<object>(CloneCommandAction);

        /// <summary>
        /// Called once by RearrangeSldsInInfeed, with the source infeed, this target infeed, the
        /// moved views and the plugin graph, before any view moves. Dispose sets it to null.
        /// </summary>
        public Action<InfeedIecViewModel, InfeedIecViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> RearrangeInfeedsInMcvIec { get; set; }

        /// <summary>
        /// Gets or sets the creator of the IEC infeed components.
        /// </summary>
        public IIecInfeedComponentCreator IecInfeedComponentCreator { get; set; }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InfeedIecViewModel"/> class.
        /// </summary>
        internal InfeedIecViewModel(double left, double top, InfeedIecModel infeed, ICpdService cpdService, IInfeedIecHelper infeedHelper, bool isFromMainCircuitModule, IPluginCommandFactory pluginCommandFactory, ICpdAssistant cpdAssistant = null, Disabler reloadDisabler = null) : base(left, top, infeed, cpdService, isFromMainCircuitModule, pluginCommandFactory, reloadDisabler)
        {
            AutomationIdProperties = "InfeedProperties";
            AutomationIdSymbol = "InfeedIecView";
            // With a null infeed, Infeed, the helper and the assistant all stay null, and
            // InitInfeed later returns without drawing anything.
            if (infeed != null)
            {
                Infeed = infeed;
                m_InfeedHelper = infeedHelper;
                m_CpdAssistant = cpdAssistant;
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Creates the infeed components, the load feeders and the add button.
        /// </summary>
        public void InitInfeed()
        {
            if (Infeed == null)
            {
                return;
            }

            // A creator that was injected through the property is kept. Otherwise one is built for
            // the current Infeed. OnLoadFeedersCreated replaces it later anyway.
            if (this.IecInfeedComponentCreator is null)
            {
                var comp = new IecInfeedComponentCreator(m_CpdService, Infeed);
                this.IecInfeedComponentCreator = comp;
            }

            // Must come first: it leaves Height at the y of the infeed line, and the feeders use
            // that value as their top.
            CreateInfeedComponents();
            // Grouped feeders take precedence. The flat LoadFeeders list is used only when there
            // are no groups at all.
            if (Infeed?.LoadFeederGroups != null && Infeed.LoadFeederGroups.Count > 0)
            {
                AddFeederGroupsToInfeed(Infeed?.LoadFeederGroups);
            }
            else
            {
                // ToArray turns the feeders into an IList, so AddSldListToInfeed can use IndexOf
                // to find the last one.
                AddSldListToInfeed(Infeed?.LoadFeeders.ToArray());
            }

            // Width is taken from the laid-out feeders. The infeed line is then stretched to it,
            // and only then is the button placed at that Width.
            Width = GetSldWidth();
            UpdateInfeedLineWidth();
            CreateAddLoadFeederButton();
            // The button is placed before this increase, so it stays centred on the infeed line
            // while Height grows to cover the feeders hanging below it.
            Height += InfeedBaseViewModel.GetSldHeight();
        }

        /// <summary>
        /// Creates a view model for the add load feeder Ui depending on the infeed state.
        /// </summary>
        public void ShowAddFeederDialog()
        {
            // Try to enter a scope, for prevent multiple entries. If it failed, that means adding feeders is already in progress
            if (!m_ConcurrentSingleEntryScope.TryEnter())
            {
                // A second call while a dialog is still open returns silently and does nothing.
                return;
            }

            try
            {
                // OnLoadFeedersCreating runs as a callback with the graph and the new feeder
                // groups, so the views appear while the helper works. OnLoadFeedersCreated runs
                // once the dialog call returns.
                m_InfeedHelper.ShowAddFeederDialog(Infeed.Group, ReloadDisabler, "MCV/InfeedView create Feeder in Infeed", OnLoadFeedersCreating);
                OnLoadFeedersCreated();
            }
            finally
            {
                // Leaving in finally means an exception in the dialog cannot block every later
                // attempt to add a feeder.
                m_ConcurrentSingleEntryScope.Leave();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Places the feeders side by side from x = 0 at the infeed line's height. For example,
        /// widths of 40 and 60 give left positions of 0 and 40.
        /// </summary>
        private void AddSldListToInfeed(IList<LoadFeederIecModel> loadFeederModelsList)
        {
            double left = 0;
            m_ComponentTop = Height;
            foreach (var loadFeederModel in loadFeederModelsList)
            {
                // Only the feeder at index Count - 1 shows the inside/outside text. In a list of
                // three, that is the item at index 2.
                bool showInsideOutsideText = loadFeederModelsList.IndexOf(loadFeederModel) == loadFeederModelsList.Count - 1;
                var rs = GetSld(left, m_ComponentTop, loadFeederModel, showInsideOutsideText);
                left += rs.Width;

                ComponentCollection.Add(rs);
            }
        }

        /// <summary>
        /// Walks a mixed list of single feeders and load groups and shares one running left offset
        /// between them. Items of any other type are skipped and take up no width.
        /// </summary>
        private void AddFeederGroupsToInfeed(IList<IFeederGroup> loadFeederModelsList)
        {
            double left = 0;
            m_ComponentTop = Height;
            foreach (var group in loadFeederModelsList)
            {
                if (group is LoadFeederIecModel loadFeederModel)
                {
                    AddSldToInfeed(loadFeederModel, ref left);
                }
                else if (group is LoadGroupIecModel loadGroupIecModel)
                {
                    AddLoadGroupToInfeed(loadGroupIecModel, ref left);
                }
            }
        }

        private void AddLoadGroupToInfeed(LoadGroupIecModel loadGroupIecModel, ref double left)
        {
            // The last-item test uses Infeed.LoadFeederGroups. That is the same list InitInfeed
            // passes to AddFeederGroupsToInfeed.
            var showInsideOutsideText = Infeed.LoadFeederGroups.IndexOf(loadGroupIecModel) == Infeed.LoadFeederGroups.Count - 1;
            var viewModel = new SingleLineDiagramLoadGroupIecViewModel(left, m_ComponentTop, loadGroupIecModel, m_CpdService, m_CpdAssistant, this, showInsideOutsideText, m_InfeedHelper);
            // The load group lays out its own children first, so its Width is final before it is
            // added to the running offset.
            viewModel.InitInfeed();
            left += viewModel.Width;

            ComponentCollection.Add(viewModel);
        }

        private void AddSldToInfeed(LoadFeederIecModel loadFeederModel, ref double left)
        {
            var showInsideOutsideText = Infeed.LoadFeederGroups.IndexOf(loadFeederModel) == Infeed.LoadFeederGroups.Count - 1;
            var rs = GetSld(left, m_ComponentTop, loadFeederModel, showInsideOutsideText);
            left += rs.Width;
            ComponentCollection.Add(rs);
        }

        private void CreateInfeedComponents()
        {
            // Computes the source's left position as half of InfeedSourceWidth, assuming Const_Two
            // is two; the source is placed at top 0.
            double infeedSourceLeft = InfeedSourceWidth - (InfeedSourceWidth / CpdConstants.Const_Two);
            m_InfeedSourceView = IecInfeedComponentCreator.GetInfeedSourceViewModel(infeedSourceLeft, 0, m_IsFromMainCircuitModule);
            ComponentCollection.Add(m_InfeedSourceView);
            // A vertical connection runs from the source output straight down to the source height
            // plus ConnectionLengthInfeedSourceToCircuitBreaker. Its end point gives the breaker
            // top.
            var connectionInfeedSourceToCircuitBreaker = new ConnectionViewModel(
                m_InfeedSourceView.ConnectionPointOutput,
                new Point(m_InfeedSourceView.ConnectionPointOutput.X, m_InfeedSourceView.Height + ConnectionLengthInfeedSourceToCircuitBreaker));
            ConnectionCollection.Add(connectionInfeedSourceToCircuitBreaker);

            // Centres the breaker under the source by shifting it half the difference between the
            // source width and the breaker width.
            double mainSwitchLeft = m_InfeedSourceView.Left + (InfeedSourceWidth - CircuitBreakerWidth) / CpdConstants.Const_Two;
            double mainSwitchTop = connectionInfeedSourceToCircuitBreaker.B.Y;
            m_MainSwitchIecCircuitBreaker = IecInfeedComponentCreator.GetMainSwitchCircuitBreaker(mainSwitchLeft, mainSwitchTop, null, true);
            ComponentCollection.Add(m_MainSwitchIecCircuitBreaker);

            // A vertical drop of ConnectionLengthCircuitBreakerToBusBar below the breaker output.
            // Its end y becomes the height of the infeed line.
            var connectionCircuitBreakerToBusBar = new ConnectionViewModel(
                m_MainSwitchIecCircuitBreaker.ConnectionPointOutput,
                m_MainSwitchIecCircuitBreaker.ConnectionPointOutput + new Vector(0, ConnectionLengthCircuitBreakerToBusBar));

            ConnectionCollection.Add(connectionCircuitBreakerToBusBar);
            // The infeed line runs from x = 0 to the Width at this moment. UpdateInfeedLineWidth
            // in InitInfeed adjusts it once the feeders are laid out.
            m_InfeedLineVm = new ConnectionViewModel(
                new Point(0, connectionCircuitBreakerToBusBar.B.Y),
                new Point(Width, connectionCircuitBreakerToBusBar.B.Y),
                4);
            ConnectionCollection.Add(m_InfeedLineVm);
            // Height now ends at the infeed line. AddSldListToInfeed and AddFeederGroupsToInfeed
            // copy this value into m_ComponentTop.
            Height = m_InfeedLineVm.B.Y;
        }

        private void CreateAddLoadFeederButton()
        {
            // The add button is centred vertically on the bottom edge. For example, a button 20
            // high sits 10 above Height.
            var addButtonTop = Height - (AddButtonHeight / 2.0);
            // Placed at x = Width, so it sits right of the last feeder, and clicking it calls
            // ShowAddFeederDialog.
            var addViewModel = IecInfeedComponentCreator.GetAddViewModel(Width, addButtonTop, ShowAddFeederDialog);
            m_AddViewModel = addViewModel;
            ComponentCollection.Add(addViewModel);
            // Width grows by the button width plus a Const_Ten gap, so the button lies inside the
            // infeed's bounds.
            Width += m_AddViewModel.Width + CpdConstants.Const_Ten;
        }

        /// <summary>
        /// Pastes copied feeders. The helper clones their models into Infeed inside a
        /// "LoadFeederCopied" plugin command, and a view is inserted for each clone at the selected
        /// position.
        /// </summary>
        private void PasteLoadFeedersToInfeed()
        {
            var sldList = ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>().ToList();
            var pastedSlds = new List<SingleLineDiagramBaseViewModel>();
            // ReloadDisabler stays in its disabled scope until the plugin command has finished.
            using (ReloadDisabler.DisableScope())
            {
                m_PluginCommandFactory.Execute(graph =>
                    {
                        if (sldList.Any())
                        {
                            var loadFeederGroups = sldList.GetLoadFeederGroups();
                            // With no helper, or no clones returned, nothing is added, but
                            // SetPropertiesToDisplay still runs.
                            var clonedLoadFeeders = m_InfeedHelper?.CopyLoadFeedersToInfeed(graph, Infeed, loadFeederGroups); // used plugin graph

                            if (clonedLoadFeeders != null && clonedLoadFeeders.Any())
                            {
                                // Here we should add one by one to the same infeed for seeing the clone one by one
                                foreach (var clonedLoadFeeder in clonedLoadFeeders)
                                {
                                    // Each insertion also widens the circuit and can move the
                                    // infeeds to the right, so these happen once per clone.
                                    pastedSlds.Add(AddSldAtSelectedPositionAndUpdateView(graph, clonedLoadFeeder));
                                }
                            }
                        }
                    },
                    "LoadFeederCopied");
            }

            // Runs after the command, so Infeed is re-read once it holds the cloned feeders.
            SetPropertiesToDisplay();
        }

        private void PasteCutLoadFeedersToInfeed()
        {
            var cutSlds = ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>().ToList();
            // Null when the cut views have no IEC parent infeed.
            var parentInfeedThatCut = InfeedBaseViewModel.GetParentInfeed(cutSlds) as InfeedIecViewModel;
            // Check that cut sld is not inside this infeed
            if (parentInfeedThatCut?.Infeed.Group.Id != this.InfeedBase.Group.Id)

            {
                // Moves the views only when they came from another infeed. A null parent also
                // passes this test, but RearrangeSldsInInfeed then does nothing because it finds
                // no IEC source.
                RearrangeSldsInInfeed(cutSlds, GetSelectedSld());
            }

            foreach (var sld in cutSlds)
            {
                // Cut views are set back to full opacity, whether or not they moved.
                sld.Opacity = 1;
            }

            SetPropertiesToDisplay();
            // The source infeed lost feeders, so its model is re-read as well.
            parentInfeedThatCut?.SetPropertiesToDisplay();
            // Clears the items marked for cut or copy after the paste.
            ClipBoard.ClearItemsToCutOrCopy();
        }

        /// <inheritdoc cref="InfeedBaseViewModel.RearrangeSldsInInfeed(IList{SingleLineDiagramBaseViewModel}, SingleLineDiagramBaseViewModel)"/>
        protected override void RearrangeSldsInInfeed(IList<SingleLineDiagramBaseViewModel> sldList, SingleLineDiagramBaseViewModel selectedSld)
        {
            // An empty list returns at once and runs no plugin command.
            if (sldList.Any())
            {
                using (ReloadDisabler.DisableScope())
                {
                    m_PluginCommandFactory.Execute(graph =>
                    {
                        // Views whose parent is not an IEC infeed are not moved.
                        var oldInfeed = InfeedBaseViewModel.GetParentInfeed(sldList) as InfeedIecViewModel;
                        if (oldInfeed != null)
                        {
                            RearrangeInfeedsInMcvIec?.Invoke(oldInfeed, this, sldList, graph); // used plugin graph

                            // Should copy one by one for sets the correct positions
                            foreach (var sldVm in sldList)
                            {
                                // Each view is removed from the old infeed before it is inserted
                                // here, then reparented. Doing this one at a time lets each
                                // selected-position insertion see the previous one.
                                oldInfeed.RemoveSldFromInfeed(sldVm);
                                AddSldToInfeedAtSelectedPosition(sldVm, selectedSld, graph);
                                sldVm.ParentInfeedViewModel = this;
                            }
                        }
                    },
                    "LoadFeederMoved");
                }
            }
        }

        private void DeleteCommandAction(object selectedItems)
        {
            // Expects an enumerable selection. Items that are not feeder views are ignored.
            var selectedSlds = ((IEnumerable)selectedItems).OfType<SingleLineDiagramBaseViewModel>().ToList();

            // Selected feeders
            if (selectedSlds.Any())
            {
                foreach (var sldToDelete in selectedSlds)
                {
                    // Views are disposed first. Their models are then removed through the helper,
                    // and only after that are the views taken out of this infeed's layout.
                    sldToDelete.Dispose();
                }

                var loadFeederGroups = selectedSlds.GetLoadFeederGroups();
                m_InfeedHelper.RemoveLoadFeedersFromInfeed(loadFeederGroups);
                foreach (var sldToDelete in selectedSlds)
                {
                    RemoveSldFromInfeed(sldToDelete);
                }

                SetPropertiesToDisplay();
            }
            else // Infeed
            {
                // With no feeder selected, the whole infeed is deleted, passed as a one-item
                // sequence.
                DeleteInfeed?.Invoke(this.Yield());
            }
        }

        private void CloneCommandAction(object selectedItems)
        {
            var itemCollection = (IEnumerable)selectedItems;

            var selectedItemsList = itemCollection.OfType<SingleLineDiagramBaseViewModel>().ToList();
            // Load group views are taken out of the list, so only single feeders are cloned. A
            // selection holding only load groups clones the whole infeed instead.
            var sldLgVms = itemCollection.OfType<SingleLineDiagramLoadGroupIecViewModel>().ToList();
            sldLgVms.ForEach(item => selectedItemsList.Remove(item));
            if (selectedItemsList.Any())
            {
                var clonedSlds = new List<SingleLineDiagramBaseViewModel>();
                // The delegate command is created and run at once with a null parameter, as one
                // "LoadFeederCopied" step.
                m_PluginCommandFactory.CreateDelegateCommand((graph, param) =>
                {
                    var loadFeederGroups = selectedItemsList.GetLoadFeederGroups();
                    var clonedLoadFeeders = m_InfeedHelper?.CopyLoadFeedersToInfeed(graph, this.Infeed, loadFeederGroups); // used plugin graph

                    if (clonedLoadFeeders != null && clonedLoadFeeders.Any())
                    {
                        foreach (var clonedLoadFeeder in clonedLoadFeeders)
                        {
                            // Clones are appended at the end of the infeed, not at the selected
                            // position as when pasting.
                            clonedSlds.Add(AddSldAndUpdateView(graph, clonedLoadFeeder));
                        }
                    }
                },
                    "LoadFeederCopied").Execute(null);

                // Each clone's view is refreshed after the command has completed.
                clonedSlds.ToList().ForEach(sld => sld.UpdateSld());

                SetPropertiesToDisplay();
            }
            else
            {
                // The third argument false is passed as-is to the CloneInfeed handler.
                CloneInfeed?.Invoke(this, Infeed, false);
            }
        }

        private static bool ShowProperties(ICpdService cpdService, IFeederIec feeder)
        {
            // A missing data provider or feeder means no properties are shown.
            if ((cpdService?.CpdDataProvider == null) || feeder == null)
            {
                return false;
            }

            // Properties are shown only when the feeder has no missing devices, its load status is
            // Ok and its control device group passes the status check.
            return !cpdService.CpdDataProvider.HasFeederMissingDevices(feeder) && cpdService.CpdDataProvider.GetStatusForLoad(feeder?.AssociatedLoad) == LoadStatus.Ok
                && ControlDeviceStatus.CheckIfControlsGroupIsOk(cpdService.StatusCalculationService, feeder.ControlDevicesGroup);
        }

        private SingleLineDiagramBaseViewModel GetSld(double left, double top, LoadFeederIecModel loadFeederIecModel, bool showInsideOutsideText)
        {
            bool showProperties = ShowProperties(m_CpdService, loadFeederIecModel.Feeder);
            // User-defined loads get their own view model and take no visibility inputs.
            if (loadFeederIecModel.IsUserDefinedLoad)
            {
                return IecInfeedComponentCreator.GetSingleLineDiagramUserLoadIecViewModel(left, top, loadFeederIecModel, showProperties, showInsideOutsideText, this);
            }

            // FromCircuitView is always true for feeders created here.
            var visibilityInputs = new SldVisibilityInputs
            {
                ShowProperties = showProperties,
                ShowInsideOutsideText = showInsideOutsideText,
                LoadFeederName = loadFeederIecModel.LoadFeederName,
                FromCircuitView = true
            };
            return IecInfeedComponentCreator.GetSingleLineDiagramIecViewModel(
                left, top, loadFeederIecModel, visibilityInputs, m_CpdAssistant, this);
        }

        /// <summary>
        /// Adds the views of the newly created feeder groups to the infeed.
        /// </summary>
        protected void OnLoadFeedersCreating(IGraph graph, IEnumerable<IFeederGroup> feederGroups)
        {
            // Runs inside the helper's dialog flow, so views are added with the graph of that
            // operation.
            AddSldsAndUpdateView(graph, feederGroups);
        }

        private void OnLoadFeedersCreated()
        {
            SetPropertiesToDisplay();
            // Rebuilt after SetPropertiesToDisplay has replaced Infeed, so later components are
            // created from the re-read model.
            this.IecInfeedComponentCreator = new IecInfeedComponentCreator(m_CpdService, Infeed);
        }

        private void AddSldsAndUpdateView(IGraph graph, IEnumerable<IFeederGroup> feederGroups)
        {
            // A null or empty sequence leaves the layout and the circuit width unchanged.
            if (feederGroups.IsNullOrEmpty())
            {
                return;
            }

            var newSlds = new List<SingleLineDiagramBaseViewModel>();
            foreach (var feederGroup in feederGroups)
            {
                if (feederGroup is LoadFeederIecModel loadFeederModel)
                {
                    // New feeder views are built at 0,0 and handed to AddSldsToInfeed as a batch.
                    var sld = GetSld(0, 0, loadFeederModel, true);
                    newSlds.Add(sld);
                }
                else if (feederGroup is LoadGroupIecModel loadGroupIecModel)
                {
                    var loadGroupViewModel = new SingleLineDiagramLoadGroupIecViewModel(0, m_ComponentTop, loadGroupIecModel, m_CpdService, m_CpdAssistant, this, true, m_InfeedHelper);
                    loadGroupViewModel.InitInfeed();

                    // An already shown load group is replaced by its updated view
                    var existingLoadGroupViewModel = ComponentCollection
                        .OfType<SingleLineDiagramLoadGroupIecViewModel>()
                        .FirstOrDefault(lgs => lgs.LoadGroup.Group.Id == loadGroupIecModel.Group.Id);
                    int existingIndex = ComponentCollection.IndexOf(existingLoadGroupViewModel);
                    // A load group that is already shown is replaced at the same index and its old
                    // view disposed. It is not added to newSlds, so it does not count toward the
                    // width change.
                    if (existingLoadGroupViewModel != null && existingIndex >= 0)
                    {
                        existingLoadGroupViewModel.Dispose();
                        ComponentCollection[existingIndex] = loadGroupViewModel;
                    }
                    else
                    {
                        newSlds.Add(loadGroupViewModel);
                    }
                }
            }

            // Only growth is reported. For example, if Width goes from 300 to 420, the circuit is
            // widened by 120 and the infeeds to the right move by 120; if Width does not grow,
            // neither handler is called.
            double oldWidth = Width;
            AddSldsToInfeed(newSlds);
            double widthDifference = Width - oldWidth;
            double offsetWidth = widthDifference > 0 ? widthDifference : 0;
            if (offsetWidth > 0)
            {
                UpdateCircuitWidth?.Invoke(offsetWidth);
                MoveInfeedsToRight?.Invoke(graph, this, offsetWidth);
            }
        }

        /// <summary>
        /// A null model returns null without changing anything.
        /// </summary>
        private SingleLineDiagramBaseViewModel AddSldAndUpdateView(IGraph graph, LoadFeederIecModel loadFeederModel)
        {
            if (loadFeederModel is null)
            {
                return null;
            }

            var createdSld = GetSld(0, 0, loadFeederModel, true);
            // The circuit is always widened by the new view's width, even for the first feeder.
            UpdateCircuitWidth?.Invoke(createdSld.Width);
            // Checked before adding. For the first feeder, for example one 50 wide in an empty
            // infeed, the circuit widens by 50 but no infeeds are moved right.
            var isFirstLoadFeederInInfeed = !ComponentCollection.OfType<SingleLineDiagramBaseViewModel>().Any();
            AddSldToInfeed(createdSld);
            if (!isFirstLoadFeederInInfeed)
            {
                MoveInfeedsToRight?.Invoke(graph, this, createdSld.Width);
            }

            return createdSld;
        }

        /// <summary>
        /// Same steps as AddSldAndUpdateView, except the view is inserted at the position of the
        /// currently selected feeder rather than appended.
        /// </summary>
        private SingleLineDiagramBaseViewModel AddSldAtSelectedPositionAndUpdateView(IGraph graph, LoadFeederIecModel loadFeederModel)
        {
            if (loadFeederModel is null)
            {
                return null;
            }

            var createdSld = GetSld(0, 0, loadFeederModel, true);
            UpdateCircuitWidth?.Invoke(createdSld.Width);
            var isFirstLoadFeederInInfeed = !ComponentCollection.OfType<SingleLineDiagramBaseViewModel>().Any();
            AddSldToInfeedAtSelectedPosition(createdSld, GetSelectedSld(), graph);
            if (!isFirstLoadFeederInInfeed)
            {
                MoveInfeedsToRight?.Invoke(graph, this, createdSld.Width);
            }

            return createdSld;
        }

        /// <inheritdoc cref="InfeedBaseViewModel.CanPasteSldsCommandExecute"/>
        protected override bool CanPasteSldsCommandExecute()
        {
            // Any data on the system clipboard disables the paste, whatever the internal clipboard
            // holds.
            var formats = Clipboard.GetDataObject()?.GetFormats();
            // Only IEC feeder, user-defined load and load group views can be pasted.
            var sldList = ClipBoard
                .GetItemsToPaste()
                .OfType<SingleLineDiagramBaseViewModel>()
                .Where(x => x is SingleLineDiagramIecViewModel || x is UserDefinedLoadIec.SingleLineDiagramUserLoadIecViewModel || x is SingleLineDiagramLoadGroupIecViewModel)
                .ToList();

            // The result is also stored in ClipBoard.IsPasteItemsEnabled. Paste is refused when
            // the system clipboard has data, nothing eligible is held, any item lacks paste
            // permission for this infeed's group, or power sockets are not allowed here.
            ClipBoard.IsPasteItemsEnabled = true;
            if (formats?.FirstOrDefault() != null || !sldList.Any() || sldList.Any(s => !s.GroupPermission.CanPaste(new ProjectTreeGroup(this.Infeed.Group))) || !IsPasteAllowedForPowerSockets(sldList))
            {
                ClipBoard.IsPasteItemsEnabled = false;
            }

            return ClipBoard.IsPasteItemsEnabled;
        }

        /// <inheritdoc cref="InfeedBaseViewModel.PasteSldsCommandAction"/>
        protected void PasteSldsCommandAction()
        {
            // Both branches run when both the copy and cut flags are set: the copy paste first,
            // then the cut paste.
            if (ClipBoard.IsCopyItemsEnabled)
            {
                PasteLoadFeedersToInfeed();
            }

            if (!ClipBoard.IsCutItemsEnabled)
            {
                return;
            }

            PasteCutLoadFeedersToInfeed();
        }

        private bool IsPasteAllowedForPowerSockets(IList<SingleLineDiagramBaseViewModel> sldList)
        {
            // A selection with no power socket loads always passes. Otherwise the result depends
            // on the nominal voltage of this infeed's electrical net.
            return !sldList.Any(x => x.Feeder?.AssociatedLoad?.LoadType == Siemens.Dalrilin.CPD.Common.CpdElectricalLoadType.PowerSocket) ||
                LoadIecHelpers.IsPowerSocketSupported(this.Infeed.InfeedSettings.ElectricalNet.NominalVoltage);
        }

        /// <inheritdoc cref="InfeedBaseViewModel.SetPropertiesToDisplay()"/>
        public override void SetPropertiesToDisplay()
        {
            // Infeed is replaced by the model the helper finds for its group, so it can become a
            // new instance. The main switch view is then given that instance's MainSwitch.
            Infeed = Infeed != null ? m_InfeedHelper.GetInfeedFromInfeedGroup(Infeed.Group) : null;
            (m_InfeedSourceView as MainCircuitIec.InfeedSourceIecViewModel)?.RaisePropertiesToDisplayChanged();
            (m_MainSwitchIecCircuitBreaker as SldIec.MainSwitchIecCircuitBreakerViewModel)?.UpdateMainSwitchModel(Infeed?.MainSwitch);
            (m_MainSwitchIecCircuitBreaker as SldIec.MainSwitchIecCircuitBreakerViewModel)?.RaisePropertiesToDisplayChanged();
        }

        /// <inheritdoc cref="InfeedBaseViewModel.OnStatusChanged()"/>
        public override void OnStatusChanged()
        {
            // Base status handling runs before the feeder views are refreshed.
            base.OnStatusChanged();
            foreach (var sld in ComponentCollection.OfType<SingleLineDiagramBaseViewModel>())
            {
                // Views without a feeder are skipped.
                if (sld.Feeder != null)
                {
                    if (sld.Feeder is IFeederIec feeder)
                    {
                        // If the power socket type has been changed, then we need to change view, e.g an text box should be shown instead or remove error icon.
                        // The power socket type might have been changed in the infeed asset.
                        if (sld.Feeder.AssociatedLoad.IsPowerSocketLoad && sld.LoadStatus != m_CpdService.LoadValidator.Validate(sld.Feeder.AssociatedLoad))
                        {
                            // A power socket whose stored status no longer matches the validator's
                            // result gets a full UpdateSld without the properties flag.
                            sld.UpdateSld();
                        }
                        else
                        {
                            // Otherwise the properties flag is recomputed from the current device
                            // and load status.
                            var showProperties = ShowProperties(m_CpdService, feeder);
                            sld.UpdateSld(showProperties);
                        }
                    }
                    else
                    {
                        // Non-IEC feeders are refreshed without a properties flag.
                        sld.UpdateSld();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the delegates stops a disposed infeed from calling handlers of its
                // owner or keeping them referenced.
                UpdateCircuitWidth = null;
                MoveInfeedsToRight = null;
                RearrangeInfeedsInMcvIec = null;
                MoveInfeedInMcv = null;
                DeleteInfeed = null;
                CloneInfeed = null;
            }

            base.Dispose(disposing);
        }

        #endregion Private Methods
    }
}

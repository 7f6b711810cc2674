/*
 * Builds and maintains the view for one UL infeed in the circuit diagram: a source symbol,
 * main-switch circuit breaker, conductor ampacity text and horizontal infeed line, then one
 * diagram per load feeder and an add-feeder button. InitInfeed lays these out after construction.
 * The add, paste, clone, cut-move and delete commands change the model through the infeed helper,
 * mostly inside plugin commands. They then update ComponentCollection and the widths, and call
 * back to the surrounding view through delegate properties so that neighbouring infeeds shift
 * right. SetPropertiesToDisplay reloads the infeed from the data provider and refreshes the child
 * views' texts.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class InfeedUlViewModel : InfeedBaseViewModel
    {
        private readonly IInfeedUlHelper m_InfeedHelper;
        private readonly ICpdAssistant m_CpdAssistant;
        private SldViewModelBase m_MainSwitchUlCircuitBreaker;
        private SldViewModelBase m_InfeedSourceView;
        ConductorMinimumAmpacityUlViewModel m_MinimumAmpacity;

        /// <summary>
        /// When infeed is null, Infeed, m_InfeedHelper and m_CpdAssistant stay null, and InitInfeed
        /// then returns without building anything.
        /// </summary>
        internal InfeedUlViewModel(double left, double height, InfeedUlModel infeed, ICpdService cpdService,
            IInfeedUlHelper infeedHelper, bool isFromMainCircuitModule, IPluginCommandFactory pluginCommandFactory, ICpdAssistant cpdAssistant = null, Disabler reloadDisabler = null) : 
            base(left, height, infeed, cpdService, isFromMainCircuitModule, pluginCommandFactory, reloadDisabler)
        {
            AutomationIdSymbol = "InfeedUlView";
            if (infeed != null)
            {
                m_InfeedHelper = infeedHelper;
                Infeed = infeed;
                m_CpdAssistant = cpdAssistant;
            }
        }

        public InfeedUlModel Infeed { get; set; }

        public override InfeedBaseModel InfeedBase => Infeed;

        /// <summary>
        /// Each read of these properties builds a new command object around the private actions.
        /// </summary>
        public ICommand PasteSldsCommand =>
            new DelegateCommand(PasteSldsCommandAction, CanPasteSldsCommandExecute);

        public ICommand DeleteCommand =>
            new DelegateCommand<object>(DeleteCommandAction);

        public ICommand CloneCommand =>
            new DelegateCommand<object>(CloneCommandAction);

        /// <summary>
        /// Invoked during a cut-move with the source infeed, this infeed, the moved diagrams and
        /// the graph, before any diagram changes parent. Dispose clears it.
        /// </summary>
        public Action<InfeedUlViewModel, InfeedUlViewModel, IEnumerable<SingleLineDiagramBaseViewModel>, IGraph> RearrangeInfeedsInMcvUl { get; set; }

        public IUlInfeedComponentCreator UlInfeedComponentCreator { get; set; }
        private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new ConcurrentSingleEntryScope();

        /// <summary>
        /// Centres the button vertically on the current bottom edge and places it at the current
        /// right edge, so it must run after Height and Width are final. For example, Height 200 and
        /// a button height of 30 give a top of 185. The infeed then widens by the button width plus
        /// Const_Ten.
        /// </summary>
        private void CreateAddLoadFeederButton()
        {
            var top = Height -
                           SldConstants.AddButtonHeight / 2d;
            m_AddViewModel = UlInfeedComponentCreator.GetAddViewModel(Width,
                        top, ShowAddFeederDialog);
            ComponentCollection.Add(m_AddViewModel);
            Width += m_AddViewModel.Width + Constants.Const_Ten;
        }

        /// <summary>
        /// Stacks the fixed top part downwards from y = 0. Each element's top comes from the end
        /// point B of the connection above it, so the creation order matters. It ends by setting
        /// Height to the infeed line's y, which AddSldListToInfeed uses as the top of the feeder
        /// diagrams.
        /// </summary>
        private void CreateInfeedComponents()
        {
            var left = SldConstants.InfeedSourceWidth -
                       SldConstants.InfeedSourceWidth / Constants.Const_Two;
            m_InfeedSourceView = UlInfeedComponentCreator.GetInfeedSourceViewModel(left, 0, m_IsFromMainCircuitModule);
            ComponentCollection.Add(m_InfeedSourceView);
            var connectionSourceToCircuitBreaker = new ConnectionViewModel(
                m_InfeedSourceView.ConnectionPointOutput,
                new Point(m_InfeedSourceView.ConnectionPointOutput.X,
                m_InfeedSourceView.Height + SldConstants.ConnectionLengthInfeedSourceToCircuitBreaker));
            ConnectionCollection.Add(connectionSourceToCircuitBreaker);

            // Centres the breaker under the source by offsetting it by half the width difference.
            // Its top is where the source connection ends.
            var cbLeft = m_InfeedSourceView.Left + (SldConstants.InfeedSourceWidth - SldConstants.CircuitBreakerWidth) / Constants.Const_Two;
            var cbTop = connectionSourceToCircuitBreaker.B.Y;
            m_MainSwitchUlCircuitBreaker = UlInfeedComponentCreator.GetMainSwitchCircuitBreaker(cbLeft, cbTop, device: null, isFromMcv: true);
            ComponentCollection.Add(m_MainSwitchUlCircuitBreaker);

            var connectionCircuitBreakerToBusBar = new ConnectionViewModel(m_MainSwitchUlCircuitBreaker.ConnectionPointOutput,
                Point.Add(m_MainSwitchUlCircuitBreaker.ConnectionPointOutput,
                    new Vector(0, SldConstants.ConnectionLengthCircuitBreakerToBusBar)));
            ConnectionCollection.Add(connectionCircuitBreakerToBusBar);

            var ampacityLeft = SldConstants.ConductorAmpacityTextLeft;
            var ampacityTop = connectionCircuitBreakerToBusBar.B.Y - SldConstants.ConductorAmpacityTextTop;
           
            // The cast throws InvalidCastException if the creator returns any other type.
            m_MinimumAmpacity = (ConductorMinimumAmpacityUlViewModel)UlInfeedComponentCreator.GetConductorMinimumAmpacity(ampacityLeft, ampacityTop);
            ComponentCollection.Add(m_MinimumAmpacity);

            // The busbar spans the current Width at the lower end of the breaker connection.
            // InitInfeed calls UpdateInfeedLineWidth after the feeders have been added.
            m_InfeedLineVm = new ConnectionViewModel(
                new Point(0, connectionCircuitBreakerToBusBar.B.Y),
                new Point(Width, connectionCircuitBreakerToBusBar.B.Y),
                4);
            ConnectionCollection.Add(m_InfeedLineVm);
            Height = m_InfeedLineVm.B.Y;
        }

        /// <summary>
        /// Lays the diagrams side by side from x = 0 at the current Height, each left being the sum
        /// of the widths before it. Widths 120, 80 and 100 give lefts 0, 120 and 200. Only the last
        /// feeder shows the inside/outside text.
        /// </summary>
        private void AddSldListToInfeed(LoadFeederUlModel[] loadFeederModelsList)
        {
            double left = 0;
            m_ComponentTop = Height;
            foreach (var loadfeederModel in loadFeederModelsList)
            {
                var isLastFeeder = loadFeederModelsList.IndexOf(loadfeederModel) == loadFeederModelsList.Length - 1;
                var sld = GetSld(left, m_ComponentTop, loadfeederModel, isLastFeeder);
                left += sld.Width;
                ComponentCollection.Add(sld);
            }
        }

        /// <summary>
        /// Runs after the add-feeder dialog returns. SetPropertiesToDisplay may replace the Infeed
        /// instance, so the creator is rebuilt afterwards from the new one.
        /// </summary>
        private void OnLoadFeederCreated()
        {
            SetPropertiesToDisplay();
            UlInfeedComponentCreator = new UlInfeedComponentCreator(m_CpdService, Infeed);
        }

        private void OnLoadFeederCreating(IGraph graph, LoadFeederUlModel loadFeederModel)
        {
            AddSldAndUpdateView(graph, loadFeederModel);
        }

        /// <summary>
        /// Appends one diagram and reports only the growth in width. For example, Width 500 before
        /// and 620 after gives 120, which is passed to UpdateCircuitWidth and MoveInfeedsToRight.
        /// No growth means no callbacks. A null model returns null, and callers add that null to
        /// their lists.
        /// </summary>
        private SingleLineDiagramBaseViewModel AddSldAndUpdateView(IGraph graph, LoadFeederUlModel loadFeederModel)
        {
            if (loadFeederModel == null)
            {
                return null;
            }

            var sld = GetSld(0, 0, loadFeederModel, true);
            m_MinimumAmpacity?.RaisePropertiesToDisplayChanged(Infeed);
            var oldWith = Width;
            AddSldToInfeed(sld);
            var diffWidth = Width - oldWith;
            var moveRightWidth = diffWidth > 0
                    ? diffWidth
                    : 0;

            if (moveRightWidth > 0)
            {
                UpdateCircuitWidth?.Invoke(moveRightWidth);
                MoveInfeedsToRight?.Invoke(graph, this, moveRightWidth);
            }
            return sld;
        }

        /// <summary>
        /// Inserts at the selected diagram's position instead of appending. The circuit width
        /// always grows by the full diagram width. Neighbouring infeeds move right only if this
        /// infeed already had diagrams, and that emptiness check is taken before the insert.
        /// </summary>
        private SingleLineDiagramBaseViewModel AddSldAtSelectedPositionAndUpdateView(IGraph graph, LoadFeederUlModel loadFeederModel)
        {
            if (loadFeederModel == null)
            {
                return null;
            }
            var sld = GetSld(0, 0, loadFeederModel, true);
            UpdateCircuitWidth?.Invoke(sld.Width);
            bool infeedIsEmpty = !ComponentCollection.OfType<SingleLineDiagramBaseViewModel>().Any();
            AddSldToInfeedAtSelectedPosition(sld, GetSelectedSld(), graph);
            if (!infeedIsEmpty)
            {
                MoveInfeedsToRight?.Invoke(graph, this, sld.Width);
            }
            return sld;
        }

        /// <summary>
        /// User-defined loads get their own diagram type, without visibility inputs. Every other
        /// feeder gets a UL diagram configured through SldVisibilityInputs and the assistant. The
        /// as cast yields null if the creator returns a type not derived from
        /// SingleLineDiagramBaseViewModel.
        /// </summary>
        private SingleLineDiagramBaseViewModel GetSld(double left, double top, LoadFeederUlModel loadFeederModel, bool showInsideOutsideText)
        {
            bool showDevicePropertiesIcon = ShowProperties(m_CpdService, loadFeederModel.Feeder);
            if (loadFeederModel.IsUserDefinedLoad)
            {
                return UlInfeedComponentCreator
                        .GetSingleLineDiagramUserLoadUlViewModel(left, top, loadFeederModel,
                            showDevicePropertiesIcon, showInsideOutsideText, this)
                    as SingleLineDiagramBaseViewModel;
            }

            var showInputs = new SldVisibilityInputs
            {
                ShowProperties = showDevicePropertiesIcon,
                ShowInsideOutsideText = showInsideOutsideText,
                LoadFeederName = loadFeederModel.LoadFeederName,
                FromCircuitView = true
            };

            var sld = UlInfeedComponentCreator
                .GetSingleLineDiagramUlViewModel(left, top, loadFeederModel, showInputs, m_CpdAssistant, this);
            return sld;
        }

        /// <summary>
        /// Returns true only when all of these hold: the data provider and feeder exist, the feeder
        /// has no missing devices, its associated load's status is Ok, and its control-device group
        /// checks as OK. Every other path returns false.
        /// </summary>
        private static bool ShowProperties(ICpdService cpdService, IFeederUl feeder)
        {
            var cpdDataProvider = cpdService?.CpdDataProvider;
            if (cpdDataProvider==null || feeder == null)
            {
                return false;
            }
            if (!cpdDataProvider.HasFeederMissingDevices(feeder))
            {
                var loadStatus = cpdDataProvider.GetStatusForLoad(feeder?.AssociatedLoad);
                if (loadStatus == LoadStatus.Ok)
                {
                    return Product.Common.ControlDeviceStatus.CheckIfControlsGroupIsOk(
                        cpdService.StatusCalculationService,
                        feeder.ControlDevicesGroup);
                }
            }
            return false;
        }

        private void PasteLoadFeedersToInfeed()
        {
            var slds =
                ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>()
                    .ToList();
            var pastedSlds = new List<SingleLineDiagramBaseViewModel>();
            // Reloads stay suppressed while the plugin command runs. The helper copies the
            // clipboard's feeder groups into Infeed, and each copy becomes a diagram inserted at
            // the selection.
            using (ReloadDisabler.DisableScope())
            {
                m_PluginCommandFactory.Execute(graph =>
                {
                    if (slds.Any())
                    {
                        var loadFeederGroups = slds.GetLoadFeederGroups();
                        var loadFeeders =
                            m_InfeedHelper?.CopyLoadFeedersToInfeed(graph, Infeed, loadFeederGroups);
                        if (loadFeeders != null && loadFeeders.Any())
                        {
                            foreach (var loadFeederUl in loadFeeders)
                            {
                                pastedSlds.Add(AddSldAtSelectedPositionAndUpdateView(graph, loadFeederUl));
                            }
                        }
                    }
                }, "LoadFeederCopied");
            }
            // Refreshes the texts once, after the command and the disable scope have ended.
            SetPropertiesToDisplay();
        }

        /// <summary>
        /// Cut diagrams move only when their parent infeed's group differs from this one. If no UL
        /// parent is found, the null id differs from this group's id, and RearrangeSldsInInfeed
        /// then finds no parent and moves nothing. Both infeeds refresh their texts, and the
        /// cut/copy list is cleared.
        /// </summary>
        private void PasteCutLoadFeedersToInfeed()
        {
            var sldList =
                ClipBoard.GetItemsToPaste().OfType<SingleLineDiagramBaseViewModel>()
                    .ToList();
            var oldInfeed = GetParentInfeed(sldList) as InfeedUlViewModel;
            if (oldInfeed?.Infeed.Group.Id != InfeedBase.Group.Id)
            {
                RearrangeSldsInInfeed(sldList, GetSelectedSld());
            }

            foreach (var sld in sldList)
            {
                // Restores full opacity on every pasted diagram, whether or not it moved.
                sld.Opacity = 1;
            }

            SetPropertiesToDisplay();
            oldInfeed?.SetPropertiesToDisplay();
            ClipBoard.ClearItemsToCutOrCopy();
        }

        /// <summary>
        /// Runs as one "LoadFeederMoved" plugin command with reloads disabled. The surrounding view
        /// first rearranges infeeds. Then each diagram leaves its old infeed, is inserted at the
        /// selected position here and is re-parented, so later parent lookups find this infeed.
        /// </summary>
        protected override void RearrangeSldsInInfeed(IList<SingleLineDiagramBaseViewModel> sldList, SingleLineDiagramBaseViewModel selectedSld)
        {
            if (sldList.Any())
            {
                using (ReloadDisabler.DisableScope())
                {
                    m_PluginCommandFactory.Execute(graph =>
                    {
                    
                        var oldInfeed = GetParentInfeed(sldList) as InfeedUlViewModel;
                        if (oldInfeed != null)
                        {
                            RearrangeInfeedsInMcvUl?.Invoke(oldInfeed, this, sldList, graph);
                            foreach (var sld in sldList)
                            {
                                oldInfeed.RemoveSldFromInfeed(sld);
                                AddSldToInfeedAtSelectedPosition(sld, selectedSld, graph);
                                sld.ParentInfeedViewModel = this;
                            }
                        }
                    }, "LoadFeederMoved");
                }
            }
        }

        /// <summary>
        /// With diagrams selected, the helper removes their model groups before the diagrams leave
        /// ComponentCollection. With none selected, this whole infeed goes to DeleteInfeed as a
        /// one-item sequence.
        /// </summary>
        private void DeleteCommandAction(object selectedItems)
        {
            var sldList =
                ((IEnumerable)selectedItems).OfType<SingleLineDiagramBaseViewModel>().ToList();
            if (sldList.Any())
            {
                var loadFeederGroups = sldList.GetLoadFeederGroups();
                m_InfeedHelper.RemoveLoadFeedersFromInfeed(loadFeederGroups);
                foreach (var sld in sldList)
                {
                    RemoveSldFromInfeed(sld);
                }

                SetPropertiesToDisplay();
            }
            else
            {
                DeleteInfeed?.Invoke(this.Yield());
            }
        }

        /// <summary>
        /// Copies the selected feeder groups into this same infeed inside a "LoadFeederCopied"
        /// plugin command, appending each copy at the end. Each clone's diagram is refreshed after
        /// the command has executed. With nothing selected, the whole infeed is cloned through
        /// CloneInfeed.
        /// </summary>
        private void CloneCommandAction(object selectedItems)
        {
            var selectedItemsList =
                ((IEnumerable)selectedItems).OfType<SingleLineDiagramBaseViewModel>().ToList();
            if (selectedItemsList.Any())
            {
                var clonedSlds = new List<SingleLineDiagramBaseViewModel>();
                m_PluginCommandFactory
                    .CreateDelegateCommand(
                        (graph, param) =>
                        {
                            var loadFeederGroups = selectedItemsList.GetLoadFeederGroups();
                            var loadFeeders =
                                m_InfeedHelper?.CopyLoadFeedersToInfeed(graph, Infeed, loadFeederGroups);
                            if (loadFeeders != null && loadFeeders.Any())
                            {
                                foreach (var loadFeederUl in loadFeeders)
                                {
                                    clonedSlds.Add(AddSldAndUpdateView(graph, loadFeederUl));
                                }
                            }
                        }, 
                        "LoadFeederCopied")
                    .Execute(null);
                clonedSlds.ToList().ForEach(x => x.UpdateSld());
                SetPropertiesToDisplay();
            }
            else
            {
                CloneInfeed?.Invoke(this, Infeed, true);
            }
        }

        /// <summary>
        /// The order matters. The top part sets Height, and the feeders are laid out at that
        /// Height. Width is then taken from the feeders before the line is stretched and the add
        /// button is placed at the right edge. Finally Height grows by the feeder height.
        /// </summary>
        public void InitInfeed()
        {
            if (Infeed == null)
            {
                return;
            }

            // Keeps an injected creator and builds one for this infeed only if none is set.
            UlInfeedComponentCreator ??= new UlInfeedComponentCreator(m_CpdService, Infeed);
            CreateInfeedComponents();
            AddSldListToInfeed(Infeed.LoadFeeders?.ToArray());
            Width = GetSldWidth();
            UpdateInfeedLineWidth();
            CreateAddLoadFeederButton();
            Height += GetSldHeight();
        }

        public void ShowAddFeederDialog()
        {
            // Returns without opening a dialog when TryEnter fails. The finally block releases the
            // scope even if the dialog throws.
            if (!m_ConcurrentSingleEntryScope.TryEnter())
            {
                return;
            }
            try
            {
                // The helper calls back with the graph and the created feeders. Each feeder is
                // added to LoadFeederGroups and then gets an appended diagram.
                m_InfeedHelper.ShowAddFeederDialog(
                    Infeed.Group, ReloadDisabler, source:"MCV/InfeedView create Feeder in Infeed", 
                    (graph, createdLoadFeeders) =>
                {
                    foreach (var loadFeeder in createdLoadFeeders)
                    {
                        Infeed.LoadFeederGroups.Add(loadFeeder);
                        OnLoadFeederCreating(graph, loadFeeder);
                    }

                });
                OnLoadFeederCreated();
            }
            finally
            {
                m_ConcurrentSingleEntryScope.Leave();
            }
        }

        /// <summary>
        /// Replaces Infeed with the instance the data provider holds for the same group. It then
        /// pushes that instance to the breaker and ampacity views and refreshes the source and
        /// breaker texts. If any link in the provider chain is null, Infeed becomes null and the
        /// breaker receives a null main switch.
        /// </summary>
        public override void SetPropertiesToDisplay()
        {
            Infeed = m_CpdService?.CpdDataProvider?.InfeedHelperUl?.GetInfeedFromInfeedGroup(Infeed.Group);
            (m_InfeedSourceView as InfeedSourceUlViewModel)?
                .RaisePropertiesToDisplayChanged();
            (m_MainSwitchUlCircuitBreaker as MainSwitchUlCircuitBreakerViewModel)?
                .UpdateMainSwitchModel(Infeed?.MainSwitch);
            (m_MainSwitchUlCircuitBreaker as MainSwitchUlCircuitBreakerViewModel)?
                .RaisePropertiesToDisplayChanged();
            m_MinimumAmpacity?.RaisePropertiesToDisplayChanged(Infeed);
        }

        /// <summary>
        /// After the base update, UL feeders recompute the properties-icon flag from the current
        /// status, and other feeders refresh without it.
        /// </summary>
        public override void OnStatusChanged()
        {
            base.OnStatusChanged();
            foreach (var loadFeederSLD in ComponentCollection.OfType<SingleLineDiagramBaseViewModel>())
            {
                if (loadFeederSLD.Feeder is IFeederUl loadFeederUl)
                {
                    bool showDevicePropertiesIcon = ShowProperties(m_CpdService, loadFeederUl);
                    loadFeederSLD.UpdateSld(showDevicePropertiesIcon);
                }
                else
                {
                    loadFeederSLD.UpdateSld();
                }
            }
        }

        /// <summary>
        /// Enables paste only when the cut/copy list holds UL or user-defined UL diagrams and the
        /// system clipboard reports no data format, so copied text there disables it. The result is
        /// also stored in ClipBoard.IsPasteItemsEnabled.
        /// </summary>
        protected override bool CanPasteSldsCommandExecute()
        {
            var textObject = Clipboard.GetDataObject()?.GetFormats();
            var loadFeeders =
                ClipBoard.GetItemsToPaste()
                    .Where(x => x is SingleLineDiagramUlViewModel ||
                                x is SingleLineDiagramUserLoadUlViewModel).ToList();
            ClipBoard.IsPasteItemsEnabled = true;
            if (textObject?.FirstOrDefault() != null || !loadFeeders.Any())
            {
                ClipBoard.IsPasteItemsEnabled = false;
            }

            return ClipBoard.IsPasteItemsEnabled;
        }

        /// <summary>
        /// The copy and cut flags are checked independently, so when both are set a copy paste runs
        /// first and a cut paste follows.
        /// </summary>
        protected void PasteSldsCommandAction()
        {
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

        /// <summary>
        /// Clears the callback delegates, dropping the references to the surrounding view's
        /// handlers before the base disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UpdateCircuitWidth = null;
                MoveInfeedsToRight = null;
                RearrangeInfeedsInMcvUl = null;
                MoveInfeedInMcv = null;
                DeleteInfeed = null;
                CloneInfeed = null;
            }

            base.Dispose(disposing);
        }
    }
}

/*
 * Serves as the abstract base for a circuit diagram view model that hosts infeed view models,
 * tracks the diagram's overall Width and Height, and keeps a ZoomViewModel in step with them.
 * Infeed view models come from CircuitComponentCreator. Each one is wired to this class's clone,
 * delete, drag-drop and width-update callbacks, so actions raised inside an infeed come back here
 * and reach the subclass's abstract overrides. Moving or removing infeeds and load feeders goes
 * through the IEC or UL helper passed in, with parallel overloads for the two standards. The
 * shared ReloadDisabler is handed to each infeed created here and is disposed with this object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public abstract class CircuitViewModel : SldConfigViewModel, IStatusUpdateListener
    {
        /// <summary>
        /// Layout cursor for placing new items; m_Top starts at 100, and ReCreateCircuitView resets
        /// both fields to these starting values.
        /// </summary>
        protected double m_Top = 100, m_Left;
        private ZoomViewModel m_ZoomViewModel;
        private protected readonly ICpdAssistant CpdAssistant;
        protected readonly IPluginCommandFactory m_PluginCommandFactory;
        private InfeedBaseViewModel m_SelectedItem;
        /// <summary>
        /// Passed to each infeed view model created here; IsReloadDisabled reflects its state, and
        /// it is disposed in Dispose(true).
        /// </summary>
        public Disabler ReloadDisabler { get; } = new();
        protected readonly ICpdService m_CpdService;
        public bool IsReloadDisabled => ReloadDisabler.IsDisabled;
        public ICircuitComponentCreator CircuitComponentCreator { get; set; }
        public double InfeedZoomValue { get; set; } = 1;
        public bool IsSelectedInfeed { get; set; }
        public ICommand OpenFeedbackPageCommand { get; }
        /// <summary>
        /// Expression-bodied, so each read builds a new command instance.
        /// </summary>
        public ICommand PreviewMouseDownCommand => new DelegateCommand<object>(PreviewMouseDownCommandAction);

        /// <summary>
        /// Clears the list's selection when keyboard focus is no longer inside it, or when it still
        /// has a selection and the last preview mouse-down found an item already selected.
        /// </summary>
        public ICommand LostFocusCommand => new DelegateCommand<ListView>(
            lv =>
            {
                if (lv != null && !lv.IsKeyboardFocusWithin)
                {
                    lv.UnselectAll();
                }
                else if (lv?.SelectedItem != null && IsSelectedInfeed)
                {
                    lv.UnselectAll();
                }
            });

        public ZoomViewModel ZoomVM
        {
            get => m_ZoomViewModel;
            set
            {
                m_ZoomViewModel = value;
                OnPropertyChanged("ZoomVM");
            }
        }

        public virtual Visibility AddInfeedButtonVisibility => Visibility.Collapsed;

        public InfeedBaseViewModel SelectedItem
        {
            get => m_SelectedItem;
            set
            {
                m_SelectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        protected CircuitViewModel(ICpdService cpdService, ICpdAssistant cpdAssistant, IPluginCommandFactory pluginCommandFactory)
        {
            m_Left = 0;
            Left = 0;
            AutomationIdProperties = "MainCircuitProperties";
            AutomationIdSymbol = "MainCircuitView";
            m_CpdService = cpdService;
            CpdAssistant = cpdAssistant;
            m_PluginCommandFactory = pluginCommandFactory;
            // CreateZoomView calls the abstract RestoreInfeedZoomValue, so that override runs
            // during base construction, before any subclass constructor body.
            CreateZoomView();

            OpenFeedbackPageCommand = new DelegateCommand(() => UriExtensions.Launch(new Uri(cpdService.TextProvider.GetText("FeedbackPageLink"))));
        }

        public abstract void OnStatusChanged();

        public virtual void ReloadInfeeds(IEnumerable<InfeedBaseModel> infeeds)
        {
        }

        public virtual void CreateCircuitView()
        {
            // Builds a default creator only when none is set, so a creator assigned beforehand is
            // kept, including across ReCreateCircuitView.
            CircuitComponentCreator ??= new FactoryClasses.CircuitComponentCreator(m_CpdService, CpdAssistant, m_PluginCommandFactory);
        }

        private protected virtual InfeedBaseViewModel CreateInfeedIec(double left, double top, InfeedIecModel infeed, IInfeedIecHelper infeedIecHelper, bool isFromMainCircuit)
        {
            // Wires the new view model's callbacks back to this class, so clone, delete and width
            // changes raised by the infeed reach the subclass overrides and the circuit size.
            var viewModel = CircuitComponentCreator.GetIecInfeedViewModel(left, top, infeed, infeedIecHelper, isFromMainCircuit, ReloadDisabler, SldDragDropHandler);
#pragma warning disable S3445
            viewModel.CloneInfeed = CloneInfeed;
#pragma warning restore S3445
            viewModel.DeleteInfeed = DeleteInfeed;
            viewModel.UpdateCircuitWidth = UpdateCircuitWidth;
            return viewModel;
        }
        
        private protected virtual InfeedBaseViewModel CreateInfeedUl(double left, double top, InfeedUlModel infeed, IInfeedUlHelper infeedUlHelper, bool isFromMainCircuit)
        {
            // Same wiring as CreateInfeedIec, for UL infeeds.
            var viewModel = CircuitComponentCreator.GetUlInfeedViewModel(left, top, infeed, infeedUlHelper, isFromMainCircuit, ReloadDisabler, SldDragDropHandler);
#pragma warning disable S3445
            viewModel.CloneInfeed = CloneInfeed;
#pragma warning restore S3445
            viewModel.DeleteInfeed = DeleteInfeed;
            viewModel.UpdateCircuitWidth = UpdateCircuitWidth;
            return viewModel;
        }

        private protected abstract void CloneInfeed(InfeedBaseViewModel infeedBaseViewModel, InfeedBaseModel infeedBaseModel, bool isUlInfeed);

        private protected abstract void DeleteInfeed(IEnumerable<InfeedBaseViewModel> infeedBaseViewModels);

        private protected abstract void SldDragDropHandler(InfeedBaseViewModel sourceInfeedVm, InfeedBaseViewModel destInfeedVm, IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels, IGraph graph);

        private void CreateZoomView()
        {
            // The zoom view model starts from the circuit's width at construction time and reports
            // zoom changes through UpdateZoomValue.
            ZoomVM = new(Width)
            {
                UpdateZoomValue = UpdateZoomValue
            };
            RestoreInfeedZoomValue();
        }

        private protected abstract void UpdateZoomValue(double value);

        /// <summary>
        /// Runs on preview mouse-down, before the ListView changes its selection for the click, so
        /// IsSelectedInfeed records whether an item was already selected; LostFocusCommand reads
        /// this flag. The parameter must be a ListView, or the cast throws.
        /// </summary>
        private void PreviewMouseDownCommandAction(object sender)
        {
            var lv = (ListView)sender;
            var focusedIndex = lv.SelectedItem;
            IsSelectedInfeed = focusedIndex != null;
        }

        private protected abstract void RestoreInfeedZoomValue();

        /// <summary>
        /// Collects the load feeder groups of the given diagrams and asks the UL helper to move
        /// them to the destination infeed; nothing moves when the helper is null.
        /// </summary>
        private static void MoveLoadFeedersToInfeed(InfeedUlModel destInfeed, IEnumerable<SingleLineDiagramBaseViewModel> slds, IInfeedUlHelper infeedUlHelper, IGraph graph)
        {
            var loadFeederGroups = slds.GetLoadFeederGroups();
            infeedUlHelper?.MoveFeedersToInfeed(destInfeed, loadFeederGroups, graph);
        }

        /// <summary>
        /// IEC counterpart of the UL overload above.
        /// </summary>
        private static void MoveLoadFeedersToInfeed(InfeedIecModel destInfeed, IEnumerable<SingleLineDiagramBaseViewModel> slds, IInfeedIecHelper infeedIecHelper, IGraph graph)
        {
            var loadFeederGroups = slds.GetLoadFeederGroups();
            infeedIecHelper?.MoveFeedersToInfeed(destInfeed, loadFeederGroups, graph);
        }

        /// <summary>
        /// Grows the circuit only, never shrinks it, so it fits the new item plus a margin.
        /// Example: an item at Top 100 with Height 250 needs 360; a circuit Height of 300 becomes
        /// 360, while 400 is left as is. Width must likewise reach the item's Left plus Width plus
        /// SldConstants.SpaceBetweenInfeeds. A null item changes nothing.
        /// </summary>
        protected void UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(SldViewModelBase sldViewModelBase)
        {
            if (sldViewModelBase == null)
            {
                return;
            }
            var updateHeight = sldViewModelBase.Height + sldViewModelBase.Top + 10;
            if (Height < updateHeight)
            {
                Height = updateHeight;
            }
            var updateWidth = sldViewModelBase.Left + sldViewModelBase.Width + SldConstants.SpaceBetweenInfeeds;
            if (Width < updateWidth)
            {
                Width = updateWidth;
            }
        }

        /// <summary>
        /// Adds the delta to Width, then copies the circuit's Width and Height into the zoom view
        /// model so the zoom view stays in sync.
        /// </summary>
        private protected void UpdateCircuitWidth(double width)
        {
            Width += width;
            SetZoomWidthAndHeight(Width, Height);
        }

        private protected void ReCreateCircuitView()
        {
            // Tears down the current content through the base Dispose, resets the layout cursor
            // and Left to their starting values, then rebuilds the view.
            base.Dispose();
            m_Top = 100;
            m_Left = 0;
            Left = 0;
            CreateCircuitView();
        }
        private protected void SetZoomWidthAndHeight(double width, double height)
        {
            ZoomVM.InfeedWidth = Width;
            ZoomVM.InfeedHeight = Height;
        }
        private protected void MoveLoadFeedersAndUpdate(InfeedBaseViewModel sourceInfeedVm, InfeedIecViewModel destInfeedVm, IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels, IInfeedIecHelper infeedIecHelper, IGraph graph)
        {
            // Load feeders are moved only when source and destination belong to different groups;
            // a drop within the same group skips the move.
            if (sourceInfeedVm.InfeedBase.Group.Id != destInfeedVm.InfeedBase.Group.Id)
            {
                MoveLoadFeedersToInfeed(destInfeedVm.Infeed, singleLineDiagramViewModels, infeedIecHelper, graph);
            }

            // The circuit widens only for a non-empty destination, by the summed widths of the
            // diagrams; for example, diagrams 120 and 80 wide add 200 to Width.
            if (destInfeedVm?.IsEmptyInfeed() == false)
            {
                UpdateCircuitWidth(GetTotalWidthToUpdate(singleLineDiagramViewModels));
            }
        }

        private protected void MoveLoadFeedersAndUpdate(InfeedBaseViewModel sourceInfeedVm, InfeedUlViewModel destInfeedVm, IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels, IInfeedUlHelper infeedUlHelper, IGraph graph)
        {
            // Same steps as the IEC overload, using the UL helper.
            if (sourceInfeedVm.InfeedBase.Group.Id != destInfeedVm.InfeedBase.Group.Id)
            {
                MoveLoadFeedersToInfeed(destInfeedVm.Infeed, singleLineDiagramViewModels, infeedUlHelper, graph);
            }

            if (destInfeedVm?.IsEmptyInfeed() == false)
            {
                UpdateCircuitWidth(GetTotalWidthToUpdate(singleLineDiagramViewModels));
            }
        }

        private protected static double GetTotalWidthToUpdate(IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels)
        {
            // An empty sequence gives 0, leaving the width unchanged.
            return singleLineDiagramViewModels.Sum(x => x.Width);
        }

        private protected void SaveInfeedPosition(InfeedBaseViewModel infeed)
        {
            // Stores the position as Left and Top joined by a comma, for example "12.5,100";
            // invariant culture keeps the decimal separator a dot, so it cannot clash with the
            // comma. Nothing is stored when the service or data provider is null.
            if (infeed != null)
                m_CpdService?.CpdDataProvider?.SetInfeedGroupPositionInMainCircuitView(infeed.InfeedBase.Group, infeed.Left.ToString(CultureInfo.InvariantCulture) + "," + infeed.Top.ToString(CultureInfo.InvariantCulture));
        }

        private protected InfeedBaseViewModel CloneIecInfeed(double left, double top, InfeedIecModel? infeed, IInfeedIecHelper infeedIecHelper, IGraph graph, bool isFromMainCircuit)
        {
            // Clones the model through the helper, builds and wires its view model, adds it to
            // ComponentCollection and makes it the selected item, so the copy appears selected.
            var newInfeed = infeedIecHelper?.CloneInfeed(graph, infeed);
            var infeedViewModel = CreateInfeedIec(left, top, newInfeed, infeedIecHelper, isFromMainCircuit);
            ComponentCollection.Add(infeedViewModel);
            SelectedItem = infeedViewModel;
            return infeedViewModel;
        }
        private protected InfeedBaseViewModel CloneUlInfeed(double left, double top, InfeedUlModel? infeed, IInfeedUlHelper infeedUlHelper, IGraph graph, bool isFromMainCircuit)
        {
            // UL counterpart of CloneIecInfeed.
            var newInfeed = infeedUlHelper?.CloneInfeed(graph, infeed);
            var infeedViewModel = CreateInfeedUl(left, top, newInfeed, infeedUlHelper, isFromMainCircuit);
            ComponentCollection.Add(infeedViewModel);
            SelectedItem = infeedViewModel;
            return infeedViewModel;
        }

        private protected static void DeleteInfeedFromGroup(IInfeedIecRemoveHelper infeedIecHelper, IEnumerable<InfeedBaseViewModel> infeedBaseViewModel)
        {
            // Unwraps each view model to its model; a null or empty sequence makes no
            // RemoveInfeeds call.
            var infeedsToDelete = infeedBaseViewModel?.Select(i => i.InfeedBase).ToList();

            if (infeedsToDelete != null && infeedsToDelete.Any())
            {
                infeedIecHelper?.RemoveInfeeds(infeedsToDelete);
            }
        }
        
        private protected static void DeleteInfeedFromGroup(IInfeedUlHelper infeedUlHelper, IEnumerable<InfeedBaseViewModel> infeedBaseViewModel)
        {
            // UL counterpart; it takes the full UL helper, while the IEC overload needs only the
            // remove-helper interface.
            var infeedsToDelete = infeedBaseViewModel?.Select(i => i.InfeedBase).ToList();

            if (infeedsToDelete != null && infeedsToDelete.Any())
            {
                infeedUlHelper?.RemoveInfeeds(infeedsToDelete);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base cleanup runs first; the Disabler is released only when disposing is true, as in
            // the standard dispose pattern.
            base.Dispose(disposing);
            if (disposing)
            {
                ReloadDisabler.Dispose();
            }
        }
    }
}

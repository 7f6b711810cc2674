/*
 * Displays the main circuit canvas as a view model that holds one view model per IEC or UL infeed
 * and keeps the circuit's Width and Height large enough to contain them. CreateCircuitView and
 * ReloadInfeeds build infeed view models from models and restore saved positions; infeeds without
 * a position are placed at the current right edge (Width). Adding, cloning, moving, deleting and
 * auto-arranging run inside plugin commands on a graph, save positions with
 * SaveInfeedPositionInMcvCommand and then call SetZoomWidthAndHeight so the zoomed area follows
 * the new size. Scroll offsets and the zoom factor are written to session storage and parsed back
 * with the invariant culture, and status changes reach child components through a 500 ms
 * debouncer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Disposable;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.MainCircuit;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class MainCircuitViewModel : CircuitViewModel
    {
        #region private fields

        /// <summary>
        /// Receives every OnStatusChanged call; it is disposed in Dispose(bool) whether it was
        /// passed in or created by the constructor.
        /// </summary>
        private readonly Debouncer m_Debouncer;
        private readonly IReadOnlyGroup m_ProjectGroup;
        private readonly IInfeedIecHelper m_InfeedHelper;
        private readonly IInfeedUlHelper m_InfeedUlHelper;
        private readonly ICpdAssistant m_CpdAssistant;
        /// <summary>
        /// Read only by CreateCircuitView; a null sequence is skipped there.
        /// </summary>
        private readonly IEnumerable<InfeedUlModel> m_UlInfeeds;
        private readonly IEnumerable<InfeedIecModel> m_IecInfeeds;
        /// <summary>
        /// Restored from session storage by the constructor and applied to the ScrollViewer in
        /// OnLoad.
        /// </summary>
        private double m_HorizontalScrollOffset = 0.0;
        private double m_VerticalScrollOffset = 0.0;
        /// <summary>
        /// Zoom factor with a default of 1, set from session storage by RestoreInfeedZoomValue and
        /// by UpdateZoomValue.
        /// </summary>
        private double m_McvZoomValue { get; set; } = 1;

        #endregion

        #region properties

        public double HorizontalScrollOffset
        {
            get => m_HorizontalScrollOffset;
            // Raises change notification so a two-way bound view sees offsets restored from
            // session storage.
            set
            {
                m_HorizontalScrollOffset = value;
                OnPropertyChanged(nameof(HorizontalScrollOffset));
            }
        }

        public double VerticalScrollOffset
        {
            get => m_VerticalScrollOffset;
            set
            {
                m_VerticalScrollOffset = value;
                OnPropertyChanged(nameof(VerticalScrollOffset));
            }
        }

        /// <summary>
        /// Each read builds a new icon element, because a WPF UIElement can have only one visual
        /// parent and the icon may appear in several places.
        /// </summary>
        public static UIElement InfeedIcon => new InfeedPlusIcon();

        public static UIElement InfeedUlIcon => new InfeedUlPlusIcon();

        public static UIElement AutoArrangeIcon => new AutoArrangeIcon();

        public override Visibility AddInfeedButtonVisibility => Visibility.Visible;

        /// <summary>
        /// Each read of a command property creates a new DelegateCommand instance.
        /// </summary>
        public ICommand AddIecInfeedCommand =>
            new DelegateCommand(OnAddIecInfeedClick);

        public ICommand AddUlInfeedCommand =>
            new DelegateCommand(OnAddUlInfeedClick);

        public ICommand DeleteInfeedCommand =>
            new DelegateCommand<object>(OnDeleteInfeedButtonClick);

        public ICommand OnMouseLeftButtonUpGridCommand =>
           new DelegateCommand<object>(OnMouseLeftButtonUpGrid);

        public ICommand OnScrollCommand =>
            new DelegateCommand<object>(OnScrollChanged);

        public ICommand OnLoadCommand =>
            new DelegateCommand<object>(OnLoad);

        public ICommand AutoArrangeInfeedsCommand =>
            new DelegateCommand(OnAutoArrangeButtonClick);

        #endregion

        #region private fields

        /// <summary>
        /// Lets only one add-infeed click run at a time; a click that fails TryEnter while another
        /// is in progress is ignored.
        /// </summary>
        private readonly ConcurrentSingleEntryScope m_ConcurrentSingleEntryScope = new ConcurrentSingleEntryScope();

        #endregion

        #region constructor

        /// <summary>
        /// cpdAssistant and debouncer are optional. A new Debouncer is created when none is given,
        /// and the saved scroll offsets are restored here so that OnLoad can scroll to them.
        /// </summary>
        public MainCircuitViewModel(IEnumerable<InfeedIecModel> infeeds,
            IEnumerable<InfeedUlModel> infeedsUl,
            ICpdService cpdService, IInfeedIecHelper infeedHelper,
            IInfeedUlHelper infeedUlHelper,
            IPluginCommandFactory pluginCommandFactory,
            IReadOnlyGroup projectGroup, ICpdAssistant cpdAssistant = null, Debouncer debouncer = null) : base(cpdService, cpdAssistant, pluginCommandFactory)
        {
            m_IecInfeeds = infeeds;
            m_UlInfeeds = infeedsUl;
            m_InfeedHelper = infeedHelper;
            m_InfeedUlHelper = infeedUlHelper;
            m_ProjectGroup = projectGroup;
            m_CpdAssistant = cpdAssistant;
            m_Debouncer = debouncer ?? new Debouncer();

            GetScrollOffset();
        }

        #endregion

        #region method Section

        public override void CreateCircuitView()
        {
            // The component creator is built only on the first call and reused afterwards.
            CircuitComponentCreator ??= new CircuitComponentCreator(m_CpdService, m_CpdAssistant, m_PluginCommandFactory);
            var infeedWithoutPosition = new List<InfeedBaseViewModel>();
            // Infeeds with a restored position are added at once. The others are collected and
            // appended only after both loops, so they are placed right of the width that the
            // positioned infeeds produce.
            if (m_IecInfeeds != null)
            {
                foreach (var infeed in m_IecInfeeds)
                {
                    var infeedIec = CreateInfeedIec(m_Left, m_Top, infeed, m_InfeedHelper, true);
                    // A true result means a saved position was applied to the view model.
                    if (infeedIec.RestoreInfeedPosition())
                    {
                        ComponentCollection.Add(infeedIec);
                        UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(infeedIec);
                    }
                    else
                    {
                        infeedWithoutPosition.Add(infeedIec);
                    }
                }
            }

            if (m_UlInfeeds != null)
            {
                foreach (var infeed in m_UlInfeeds)
                {
                    var infeedUl = CreateInfeedUl(m_Left, m_Top, infeed, m_InfeedUlHelper, true);
                    if (infeedUl.RestoreInfeedPosition())
                    {
                        ComponentCollection.Add(infeedUl);
                        UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(infeedUl);
                    }
                    else
                    {
                        infeedWithoutPosition.Add(infeedUl);
                    }
                }
            }

            // Runs after both loops so that Width already covers every infeed with a known
            // position.
            AddInfeedsWithoutPosition(infeedWithoutPosition);
            SetZoomWidthAndHeight(Width, Height);
        }

        /// <summary>
        /// Rebuilds view models for the given models. Each new one replaces the existing view model
        /// of the same group, matched by Group.Id, and is appended when there is none. Models that
        /// are neither IEC nor UL are skipped, and a null sequence does nothing.
        /// </summary>
        public override void ReloadInfeeds(IEnumerable<InfeedBaseModel> infeeds)
        {
            if (infeeds == null)
            {
                return;
            }

            foreach (var infeed in infeeds)
            {
                var newInfeedVm = infeed switch
                {
                    InfeedIecModel infeedIec => CreateInfeedIec(m_Left, m_Top, infeedIec, m_InfeedHelper, true),
                    InfeedUlModel infeedUl => CreateInfeedUl(m_Left, m_Top, infeedUl, m_InfeedUlHelper, true),
                    _ => null
                };

                if (newInfeedVm == null)
                {
                    continue;
                }

                // An infeed with no stored position goes to the current right edge, and that
                // position is saved so the next restore finds it.
                if (!newInfeedVm.RestoreInfeedPosition())
                {
                    newInfeedVm.Left = Width;
                    SaveInfeedPosition(newInfeedVm);
                }

                var existingInfeedVm = ComponentCollection
                    .OfType<InfeedBaseViewModel>()
                    .FirstOrDefault(i => i.InfeedBase.Group.Id == infeed.Group.Id);

                // The old view model is disposed only when Replace reports success. Otherwise the
                // new one is added and the old one is left alone.
                if (existingInfeedVm != null && ComponentCollection.Replace(existingInfeedVm, newInfeedVm))
                {
                    existingInfeedVm.Dispose();                 
                }
                else
                {
                    // Reload occurred during loading process e. g. reload due to autopower design
                    ComponentCollection.Add(newInfeedVm);
                }

                // Grows the circuit bounds to include the new view model.
                UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(newInfeedVm);
            }
        }

        public override void OnStatusChanged()
        {
            // Hands the refresh to the debouncer with a 500 ms window. Any exception from a child
            // listener is logged and not rethrown.
            m_Debouncer.DebounceWithTimeProvider(TimeSpan.FromMilliseconds(500), _ =>
            {
                try
                {
                    foreach (var component in ComponentCollection.OfType<IStatusUpdateListener>())
                    {
                        component.OnStatusChanged();
                    }
                }
                catch (Exception ex)
                {
                    CPDLogger.Error(ex, "Error while updating status in MainCircuitViewModel");
                }
            });
        }

        private void GetScrollOffset()
        {
            RestoreScrollOffset();
        }

        /// <summary>
        /// Each infeed gets Left = Width read at the time it is placed, so if the bounds update
        /// enlarges Width, the next infeed lands further right. The position is saved so the next
        /// CreateCircuitView restores it.
        /// </summary>
        private void AddInfeedsWithoutPosition(List<InfeedBaseViewModel> infeedWithoutPosition)
        {
            if (infeedWithoutPosition == null || !infeedWithoutPosition.Any())
            {
                return;
            }

            foreach (var infeed in infeedWithoutPosition)
            {
                infeed.Left = Width;
                SaveInfeedPosition(infeed);
                ComponentCollection.Add(infeed);
                UpdateCircuitWidthAndHeightOnNewCircuitItemCreation(infeed);
            }
        }

        /// <summary>
        /// The infeed is created and laid out inside one "InfeedCreated" plugin command, within a
        /// reload-disable scope. The add-feeder dialog opens only after that command returns. The
        /// finally block releases the single-entry guard even when creation throws.
        /// </summary>
        private void OnAddIecInfeedClick()
        {
            if (!m_ConcurrentSingleEntryScope.TryEnter())
                return;
            try
            {
                using (ReloadDisabler.DisableScope())
                {
                    InfeedIecViewModel infeedViewModel = null;
                    m_PluginCommandFactory
                        .Execute(graph =>
                            {
                                var infeed = m_InfeedHelper.CreateNewInfeed(graph, m_ProjectGroup, "MCV create Infeed");
                                // The as-cast yields null when the created view model is not an
                                // IEC one, and then no dialog is shown.
                                infeedViewModel = AddIecInfeed(graph, infeed) as InfeedIecViewModel;
                            },
                            "InfeedCreated");
                    infeedViewModel?.ShowAddFeederDialog();
                }
            }
            finally
            {
                m_ConcurrentSingleEntryScope.Leave();
            }
        }

        /// <summary>
        /// Places the new infeed at the current right edge with Top 100, saves its position in the
        /// same graph and grows the circuit. For example, with Width 600 and an infeed width of
        /// 250, the infeed sits at Left 600 and Width becomes 850 plus SpaceBetweenInfeeds. With
        /// Height 300 and an infeed height of 420, Height becomes 430.
        /// </summary>
        private InfeedBaseViewModel AddIecInfeed(IGraph graph, InfeedIecModel infeed)
        {
            var infLeft = Width;
            var infeedVm = CreateInfeedIec(infLeft, 100, infeed, m_InfeedHelper, true);

            if (infeedVm != null)
            {
                var infeedPosition = new SaveInfeedPositionInMcvCommand(infeedVm.InfeedBase.Group);
                infeedPosition.Execute(graph, infeedVm);
                // ComponentCollection is null-checked here; when it is null, the infeed is not
                // added but Width and Height still grow.
                ComponentCollection?.Add(infeedVm);

                // New infeed is added at the right end of the last infeed
                Width += infeedVm.Width + SldConstants.SpaceBetweenInfeeds;
                if (Height < infeedVm.Height)
                {
                    Height = infeedVm.Height + 10;
                }

                SetZoomWidthAndHeight(Width, Height);
                // Selects the new infeed so it is the current item when the add-feeder dialog
                // follows.
                SelectedItem = infeedVm;
            }

            return infeedVm;
        }

        /// <summary>
        /// UL counterpart of OnAddIecInfeedClick, with the same guard, reload-disable scope and
        /// command name.
        /// </summary>
        private void OnAddUlInfeedClick()
        {
            if (!m_ConcurrentSingleEntryScope.TryEnter())
                return;
            try
            {
                using (ReloadDisabler.DisableScope())
                {
                    InfeedUlViewModel infeedViewModel = null;
                    m_PluginCommandFactory
                        .Execute(graph =>
                            {
                                var infeed = m_InfeedUlHelper.CreateNewInfeed(graph, m_ProjectGroup, "MCV create Infeed");
                                infeedViewModel = AddUlInfeed(graph, infeed) as InfeedUlViewModel;
                            },
                            "InfeedCreated");
                    infeedViewModel?.ShowAddFeederDialog();
                }
            }
            finally
            {
                m_ConcurrentSingleEntryScope.Leave();
            }
        }

        /// <summary>
        /// UL counterpart of AddIecInfeed, with the same placement at Width and Top 100 and the
        /// same growth rules.
        /// </summary>
        private InfeedBaseViewModel AddUlInfeed(IGraph graph, InfeedUlModel infeed)
        {
            var infLeft = Width;
            var infeedVm = CreateInfeedUl(infLeft, 100, infeed, m_InfeedUlHelper, true);

            if (infeedVm != null)
            {
                var infeedPosition = new SaveInfeedPositionInMcvCommand(infeedVm.InfeedBase.Group);
                infeedPosition.Execute(graph, infeedVm);
                ComponentCollection?.Add(infeedVm);

                // New infeed is added at the right end of the last infeed
                Width += infeedVm.Width + SldConstants.SpaceBetweenInfeeds;
                if (Height < infeedVm.Height)
                {
                    Height = infeedVm.Height + 10;
                }

                SetZoomWidthAndHeight(Width, Height);
                SelectedItem = infeedVm;
            }

            return infeedVm;
        }

        private void OnDeleteInfeedButtonClick(object selectedItem)
        {
            // The parameter is cast to IList, for example a list control's selected items, and
            // entries that are not infeed view models are dropped. A null argument yields a null
            // list.
            var list = ((System.Collections.IList)selectedItem)
                ?.OfType<InfeedBaseViewModel>()
                .ToList();
            DeleteInfeed(list);
        }

        /// <summary>
        /// Removes the infeeds from the canvas and shrinks Width only when a removed infeed is the
        /// rightmost one and overlaps no other infeed. For example, with infeeds at Left 0 and 300,
        /// each 250 wide, deleting the one at 300 reduces Width by 250 plus SpaceBetweenInfeeds. If
        /// the collection held no infeeds, nothing is removed.
        /// </summary>
        private void DeleteInfeedFromCollection(IEnumerable<InfeedBaseViewModel> infeedBaseViewModels)
        {
            // This snapshot is taken once, before any removal, so the rightmost infeed is always
            // judged against the original set.
            var listOfInfeeds = ComponentCollection.OfType<InfeedBaseViewModel>().ToList();
            if (listOfInfeeds.Any())
            {
                foreach (var item in infeedBaseViewModels)
                {
                    bool isOverlap = SldUtility.IsOverlappingToAnyInfeed(listOfInfeeds.Except(item.Yield()), item);
                    InfeedBaseViewModel lastInfeed = listOfInfeeds.OrderBy(x => x.Left).LastOrDefault();
                    if (!isOverlap && lastInfeed != null && lastInfeed.Equals(item))
                    {
                        // reduce the circuit width when the last infeed is deleted
                        Width -= item.Width + SldConstants.SpaceBetweenInfeeds;
                    }

                    ComponentCollection.Remove(item);
                }

                // When no infeed is left, Width is reset to 0 instead of relying on the
                // subtractions.
                if (!ComponentCollection.Any(x => x is InfeedBaseViewModel))
                {
                    Width = 0;
                }

                SetZoomWidthAndHeight(Width, Height);
            }
        }

        /// <summary>
        /// Called by an infeed view model through MoveInfeedInMcv while it is dragged. The new
        /// position is the mouse point relative to the nearest Canvas ancestor, minus the grab
        /// point inside the infeed. For example, mouse (120, 80) with grab point (30, 20) gives
        /// Left 90 and Top 60.
        /// </summary>
        private void MoveInfeed(DependencyObject sender, MouseEventArgs mouseArgs,
         Point initialMouseRef, SldViewModelBase infeedVm)
        {
            var parent = GetParent(sender);
            var infeedPostionLeft = mouseArgs.GetPosition(parent as FrameworkElement).X;
            var infeedPostionTop = mouseArgs.GetPosition(parent as FrameworkElement).Y;
            var infeedLeft = infeedVm.Left;
            var infeedTop = infeedVm.Top;
            var difference = infeedPostionTop - initialMouseRef.Y;
            var differenceLeft = infeedPostionLeft - initialMouseRef.X;
            // A negative result keeps the previous coordinate, so an infeed cannot be dragged past
            // the top or left edge. For example, mouse X 10 with grab X 30 gives -20, and Left
            // stays as it was.
            if (difference < 0)
            {
                difference = infeedTop;
            }

            if (differenceLeft < 0)
            {
                differenceLeft = infeedLeft;
            }

            infeedVm.Top = difference;
            infeedVm.Left = differenceLeft;

            // The circuit only grows here. Width gets extra SpaceBetweenInfeeds beyond the
            // infeed's right edge, but Height is set exactly to the infeed's bottom.
            if (infeedVm.Left + infeedVm.Width > Width)
            {
                Width = infeedVm.Left + infeedVm.Width + SldConstants.SpaceBetweenInfeeds;
            }

            if (infeedVm.Top + infeedVm.Height > Height)
            {
                Height = infeedVm.Top + infeedVm.Height;
            }

            // The zoom area is given the dragged infeed's extent, not the circuit's Width and
            // Height.
            SetZoomWidthAndHeight(infeedVm.Width + infeedVm.Left, infeedVm.Height + infeedVm.Top);
        }

        /// <summary>
        /// Walks up the visual tree to the nearest Canvas ancestor and returns null when the root
        /// is reached without finding one.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject element)
        {
            while (true)
            {
                var parent = VisualTreeHelper.GetParent((element as FrameworkElement)!);

                if (parent == null)
                {
                    return null;
                }

                if (parent is Canvas)
                {
                    return parent;
                }

                element = parent;
            }
        }

        /// <summary>
        /// A release on the scroll viewer outside its ListView passes the ListView to
        /// LostFocusCommand. Any other sender or content is ignored.
        /// </summary>
        private void OnMouseLeftButtonUpGrid(object sender)
        {
            var ScrollViewer = sender as ScrollViewer;
            if (ScrollViewer?.Content is not ListView listView)
            {
                return;
            }

            if (!listView.IsMouseOver)
            {
                LostFocusCommand.Execute(ScrollViewer.Content);
            }
        }

        private void OnAutoArrangeButtonClick()
        {
            using (ReloadDisabler.DisableScope())
            {
                // Runs the layout as one "InfeedsAutoArranged" plugin command inside a
                // reload-disable scope.
                m_PluginCommandFactory.CreateDelegateCommand(AutoArrangeExecuteAction, "InfeedsAutoArranged").Execute(null);
            }
        }

        /// <summary>
        /// Lays infeeds out in rows from left to right. Each infeed weighs its count of
        /// single-line-diagram children, clamped to 1..10, and a row wraps when the weights add up
        /// to more than 10. For example, weights 4, 5 and 3 give running counts 4, 9 and 12, so the
        /// third infeed starts a new row at Left 0 and the count restarts at 3.
        /// </summary>
        private void AutoArrangeExecuteAction(IGraph graph, object parameter)
        {
            var count = 0;
            var left = 0.0;
            double top = 0;
            double maxInfeedHeight = 0;
            // Width is reset to 0 and then rebuilt as the largest row end plus
            // SpaceBetweenInfeeds.
            Width = 0.0;

            foreach (var infeed in ComponentCollection
                                    .Select(element => element)
                                    .Where(element => element is InfeedBaseViewModel).ToList().Cast<InfeedBaseViewModel>())
            {
                int noOfFeeders = infeed.ComponentCollection
                    .Select(element => element)
                    .Where(element => element is SingleLineDiagramBaseViewModel)
                    .ToList().Count;
                // Clamped so one infeed with many feeders fills at most one full row, and one with
                // none still counts as 1.
                noOfFeeders = noOfFeeders > 10 ? 10 : noOfFeeders;
                noOfFeeders = noOfFeeders == 0 ? 1 : noOfFeeders;
                count += noOfFeeders;

                if (count > 10)
                {
                    left = 0;
                    // maxInfeedHeight is kept across rows, so each row step uses the tallest
                    // infeed seen so far.
                    top += maxInfeedHeight + SldConstants.SpaceBetweenInfeeds;
                    count = noOfFeeders;
                }

                infeed.Left = left;
                infeed.Top = top;

                left += infeed.Width + SldConstants.SpaceBetweenInfeeds;
                maxInfeedHeight = maxInfeedHeight < infeed.Height ? (infeed.Height) : maxInfeedHeight;
                Height = infeed.Top + maxInfeedHeight + SldConstants.SpaceBetweenInfeeds;
                Width = Width < (left + SldConstants.SpaceBetweenInfeeds) ? left + SldConstants.SpaceBetweenInfeeds : Width;
                
                var command = new SaveInfeedPositionInMcvCommand(infeed.InfeedBase.Group);

                // The position is saved to the graph only when the command reports it can run. The
                // group's entry in the data provider's persistent position storage is then
                // removed.
                if (command.CanExecute(graph, infeed))
                {
                    command.Execute(graph, infeed);
                }
                
                m_CpdService.CpdDataProvider.RemoveInfeedGroupPositionFromPersistentStorage(infeed.InfeedBase.Group);
            }
        }

        /// <summary>
        /// Stores both offsets in session storage on every scroll so a recreated view model can
        /// restore them in its constructor.
        /// </summary>
        private void OnScrollChanged(object sender)
        {
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null)
            {
                m_CpdService?.SessionStorage?.SetValue(SldConstants.MainCircuitHorizontalScrollOffset, scrollViewer.HorizontalOffset);
                m_CpdService?.SessionStorage?.SetValue(SldConstants.MainCircuitVerticalScrollOffset, scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Applies the offsets restored by the constructor once the ScrollViewer has loaded.
        /// </summary>
        private void OnLoad(object sender)
        {
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(HorizontalScrollOffset);
                scrollViewer.ScrollToVerticalOffset(VerticalScrollOffset);
            }
        }

        /// <summary>
        /// Called through MoveInfeedsToRight when a load feeder is added to an infeed. Every other
        /// infeed that SldUtility matches by that infeed's Top and Left is shifted right by width,
        /// and its position is saved in the same graph. A null infeed does nothing.
        /// </summary>
        private void FindAndMoveInfeedsToRightOnAddingNewLoadFeeder(IGraph graph, InfeedBaseViewModel infeedWithNewLoadFeeder, double width)
        {
            if (infeedWithNewLoadFeeder != null)
            {
                var infeedsAtSameTopAndLeft = SldUtility.GetItemsWithSameTop(infeedWithNewLoadFeeder.Top, infeedWithNewLoadFeeder.Left, ComponentCollection).Except(infeedWithNewLoadFeeder.Yield());
                if (infeedsAtSameTopAndLeft.Any())
                {
                    foreach (var infeed in infeedsAtSameTopAndLeft)
                    {
                        infeed.Left += width;
                        var infeedPosition = new SaveInfeedPositionInMcvCommand(infeed.InfeedBase.Group);
                        infeedPosition.Execute(graph, infeed);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the base factory to connect the infeed view model's drag and shift callbacks to
        /// this view model, along with the plugin command factory.
        /// </summary>
        private protected override InfeedBaseViewModel CreateInfeedIec(double left, double top, InfeedIecModel infeed, IInfeedIecHelper infeedIecHelper, bool isFromMainCircuit)
        {
            var viewModel = base.CreateInfeedIec(left, top, infeed, infeedIecHelper, isFromMainCircuit);
            viewModel.PluginCommandFactory = m_PluginCommandFactory;
            viewModel.MoveInfeedInMcv = MoveInfeed;
            viewModel.MoveInfeedsToRight = FindAndMoveInfeedsToRightOnAddingNewLoadFeeder;
            return viewModel;
        }

        private protected override InfeedBaseViewModel CreateInfeedUl(double left, double top, InfeedUlModel infeed, IInfeedUlHelper infeedUlHelper, bool isFromMainCircuit)
        {
            var viewModel = base.CreateInfeedUl(left, top, infeed, infeedUlHelper, isFromMainCircuit);
            viewModel.PluginCommandFactory = m_PluginCommandFactory;
            viewModel.MoveInfeedInMcv = MoveInfeed;
            viewModel.MoveInfeedsToRight = FindAndMoveInfeedsToRightOnAddingNewLoadFeeder;
            return viewModel;
        }

        /// <summary>
        /// The target position (current Width and m_Top) is captured before the "InfeedCopied"
        /// command runs. Inside the command, the clone is made, the circuit is widened by its width
        /// plus SpaceBetweenInfeeds, and the clone's position is saved.
        /// </summary>
        private protected override void CloneInfeed(InfeedBaseViewModel infeedBaseViewModel, InfeedBaseModel infeedBaseModel, bool isUlInfeed)
        {
            var infLeft = Width;
            var infTop = m_Top;
            m_PluginCommandFactory
                .CreateDelegateCommand((graph, _) =>
                    {
                        var clonedInfeed = isUlInfeed
                            ? CloneUlInfeed(infLeft, infTop, infeedBaseModel as
                                InfeedUlModel, m_InfeedUlHelper, graph, true)
                            : CloneIecInfeed(infLeft, infTop, infeedBaseModel as
                                InfeedIecModel, m_InfeedHelper, graph, true);
                        // New infeed is added at the right end of the last infeed
                        UpdateCircuitWidth(clonedInfeed.Width + SldConstants.SpaceBetweenInfeeds);
                        var infeedPosition = new SaveInfeedPositionInMcvCommand(clonedInfeed.InfeedBase.Group);
                        infeedPosition.Execute(graph, clonedInfeed);
                    },
                    "InfeedCopied")
                .Execute(null);
        }

        /// <summary>
        /// Within one reload-disable scope, the view models are disposed first, then removed from
        /// their groups, and then removed from the canvas with the width adjustment.
        /// </summary>
        private protected override void DeleteInfeed(IEnumerable<InfeedBaseViewModel> infeedBaseViewModels)
        {
            using (ReloadDisabler.DisableScope())
            {
                foreach (var infeedViewModel in infeedBaseViewModels)
                {
                    infeedViewModel.Dispose();
                }

                DeleteInfeedFromGroup(m_InfeedHelper, infeedBaseViewModels);

                DeleteInfeedFromCollection(infeedBaseViewModels);
            }
        }

        /// <summary>
        /// The destination infeed's type selects the IEC or UL helper for moving load feeders.
        /// Other destination types are ignored.
        /// </summary>
        private protected override void SldDragDropHandler(InfeedBaseViewModel sourceInfeedVm, InfeedBaseViewModel destInfeedVm, IEnumerable<SingleLineDiagramBaseViewModel> singleLineDiagramViewModels, IGraph graph)
        {
            switch (destInfeedVm)
            {
                case InfeedIecViewModel infeedIecViewModel:
                    MoveLoadFeedersAndUpdate(sourceInfeedVm, infeedIecViewModel, singleLineDiagramViewModels, m_InfeedHelper, graph);
                    break;

                case InfeedUlViewModel infeedUlViewModel:
                    MoveLoadFeedersAndUpdate(sourceInfeedVm, infeedUlViewModel, singleLineDiagramViewModels, m_InfeedUlHelper, graph);
                    break;
            }
        }

        /// <summary>
        /// Reads the zoom factor from session storage, falling back to "1.0" when it is missing,
        /// empty or when there is no service. The value is parsed with the invariant culture so the
        /// decimal point does not depend on the user's locale; a malformed string makes
        /// double.Parse throw.
        /// </summary>
        private protected override void RestoreInfeedZoomValue()
        {
            string mcvZoomValue = string.Empty;
            m_CpdService?.SessionStorage?.TryGetValue(SldConstants.MainCircuitZoomPercentage, out mcvZoomValue);
            if (mcvZoomValue.IsNullOrEmpty())
            {
                mcvZoomValue = "1.0";
            }

            m_McvZoomValue = double.Parse(mcvZoomValue, CultureInfo.InvariantCulture);
            ZoomVM.Value = m_McvZoomValue;
        }

        /// <summary>
        /// Same pattern as the zoom restore, for the two scroll offsets, with "0.0" as the default
        /// for each.
        /// </summary>
        private void RestoreScrollOffset()
        {
            string mcvHorizontalScrollValue = string.Empty;
            m_CpdService?.SessionStorage?.TryGetValue(SldConstants.MainCircuitHorizontalScrollOffset, out mcvHorizontalScrollValue);
            if (mcvHorizontalScrollValue.IsNullOrEmpty())
            {
                mcvHorizontalScrollValue = "0.0";
            }

            HorizontalScrollOffset = double.Parse(mcvHorizontalScrollValue, CultureInfo.InvariantCulture);

            string mcvVerticalScrollValue = string.Empty;
            m_CpdService?.SessionStorage?.TryGetValue(SldConstants.MainCircuitVerticalScrollOffset, out mcvVerticalScrollValue);
            if (mcvVerticalScrollValue.IsNullOrEmpty())
            {
                mcvVerticalScrollValue = "0.0";
            }

            VerticalScrollOffset = double.Parse(mcvVerticalScrollValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps the zoom factor and writes it to session storage under the key that
        /// RestoreInfeedZoomValue reads.
        /// </summary>
        private protected override void UpdateZoomValue(double value)
        {
            m_McvZoomValue = value;
            m_CpdService?.SessionStorage?.SetValue(SldConstants.MainCircuitZoomPercentage, m_McvZoomValue);
        }

        /// <summary>
        /// The base class is disposed first, and the debouncer is disposed only on an explicit
        /// dispose, not from a finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                m_Debouncer.Dispose();
            }
        }
        #endregion
    }
}

using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
    using Cyravex.Base.Prism.SelectionTool.Plugin;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Collections;
    using Cyravex.Collections.Generic;
    using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
    using Cyravex.Windows.Prism.Popup;
    using Microsoft.Practices.Prism.Commands;

    /// <summary>
    /// This class is used to create a view model for the rack view in the configurator context.
    /// </summary>
    public class RackViewModel : SelectableViewModelBase
    {
        /// <summary>
        /// The default scale factor
        /// </summary>
        public const double DefaultScaleFactor = 1.0;

        private bool _canShowRackDimensionRulers;
        /// <summary>
        /// One-shot flag set when GetBaseGraphic first creates ArticleImage, so the next call skips
        /// the refresh and clears the flag.
        /// </summary>
        private bool _forbidGraphicRefresh;
        private RackTypes? _rackType;
        private ObservableCollection<SlotViewModel> _slots;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IPluginModuleIconProvider _iconProvider;
        private readonly IPluginGraphAccessorFactory _accessorFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="RackViewModel"/> class.
        /// </summary>
        /// <param name="core">The configurator core.</param>
        /// <param name="rack">The rack from the model.</param>
        /// <param name="dialogService">The dialog service.</param>
        /// <param name="popupService">The popup service.</param>
        /// <param name="iconProvider">The icon provider.</param>
        /// <param name="accessorFactory">The accessor factory.</param>
        public RackViewModel(ConfiguratorCore core, Rack rack,
            IDialogService dialogService, IPopupService popupService, IPluginModuleIconProvider iconProvider, IPluginGraphAccessorFactory accessorFactory) : base(core)
        {
            Rack = rack;
            _dialogService = dialogService;
            _popupService = popupService;
            _iconProvider = iconProvider;
            _accessorFactory = accessorFactory;
            // Must run before DefineSlots, because DefineSlots builds nothing until RackType has a
            // value and picks slot areas by that type. It also registers the commands.
            DefineRackMetaInfos();
            DefineSlots();
        }

        /// <summary>
        /// Gets the article image.
        /// </summary>
        public IGraphicPresenterArea ArticleImage { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can show rack dimension rulers.
        /// </summary>
        public bool CanShowRackDimensionRulers
        {
            get { return _canShowRackDimensionRulers; }
            private set
            {
                if (value == _canShowRackDimensionRulers) return;
                _canShowRackDimensionRulers = value;
                RaisePropertyChanged("CanShowRackDimensionRulers");
            }
        }

        /// <summary>
        /// Gets the configured height text.
        /// </summary>
        public string ConfiguredHeightText
        {
            get { return DeviceDimensionHelper.GetHeightText(Rack); }
        }

        /// <summary>
        /// Gets the configured width text.
        /// </summary>
        public string ConfiguredWidthText
        {
            get { return DeviceDimensionHelper.GetWidthText(Rack); }
        }

        /// <summary>
        /// Gets or sets the export graphic command.
        /// </summary>
        public DelegateCommand ExportGraphicCommand { get; set; }

        /// <summary>
        /// Gets a value indicating whether this slot has any editor text.
        /// </summary>
        public bool HasEditorText
        {
            get
            {
                // True if any slot shows slave, IO-Link or ident status.
                return Slots != null && Slots.Any(slot => slot.SlavesStatus || slot.IoLinkStatus || slot.IdentStatus);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is able to show online service for the rack.
        /// </summary>
        public bool IsSupportPossible
        {
            get { return ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.Rack, null); }
        }

        /// <summary>
        /// Gets or sets the online support command.
        /// </summary>
        public DelegateCommand OnlineSupportCommand { get; set; }

        /// <summary>
        /// Gets the rack.
        /// </summary>
        internal Rack Rack { get; private set; }

        /// <summary>
        /// Gets the name of the rack.
        /// </summary>
        public string RackName
        {
            get
            {
                return null == Rack ? string.Empty : Rack.Name;
            }
        }

        /// <summary>
        /// Gets or sets the type of the rack.
        /// </summary>
        public RackTypes? RackType
        {
            get { return _rackType; }
            set
            {
                _rackType = value;
                RaisePropertyChanged("RackType");
            }
        }

        /// <summary>
        /// Gets or sets the show properties command.
        /// </summary>
        public DelegateCommand ShowPropertiesCommand { get; set; }

        /// <summary>
        /// Gets the slot distance.
        /// </summary>
        public double SlotDistance
        {
            get
            {
                var distanceValue = Rack?.GetProperty("SlotDistance");
                // A missing or unparsable SlotDistance gives 0, so the value "12.5" gives 12.5 and
                // "n/a" gives 0.
                return distanceValue == null ? 0 : double.TryParse(distanceValue.ToString(), out double distance) ? distance : 0;
            }
        }

        /// <summary>
        /// Gets the slots.
        /// </summary>
        public ObservableCollection<SlotViewModel> Slots
        {
            // Created lazily, so this never returns null. Dispose sets the field to null, and the
            // next read gives a new empty collection.
            get { return _slots ?? (_slots = new ObservableCollection<SlotViewModel>()); }
        }

        /// <summary>
        /// Enables the graphic refresh.
        /// </summary>
        public void AllowGraphicRefresh()
        {
            _forbidGraphicRefresh = false;
        }

        /// <summary>
        /// Creates the slot area.
        /// </summary>
        /// <param name="slot">The slot.</param>
        private SlotViewModel CreateSlotArea(Slot slot) => slot == null ? null : new SlotViewModel(Core, slot, _dialogService, _popupService, _iconProvider, _accessorFactory);

        /// <summary>
        /// Creates the slot area asynchronous.
        /// </summary>
        /// <param name="slot">The slot.</param>
        public void CreateSlotAreaAsync(Slot slot)
        {
            if (slot == null) return;
            // Switch racks get their slots only from the picture's sub areas in DefineSlots, so
            // single slots are not added here.
            if (RackType == RackTypes.Swicht) return;

            // The view model is built on a worker task, and the continuation runs on
            // Core.CurrentScheduler so that Slots is changed on that scheduler.
            Task<SlotViewModel>.Factory.StartNew(() => CreateSlotArea(slot))
                .ContinueWith((taskResult) =>
                {
                    if (null == taskResult) return;
                    // Result rethrows if building the slot failed.
                    Slots.Add(taskResult.Result);

                    // Re-sorting after each add keeps Slots ordered by SlotPositionInRack,
                    // whatever order the tasks finish in. Clear and AddRange replace the contents
                    // of the same collection, so bindings keep the same instance.
                    var sortArray = Slots.ToArray();
                    Array.Sort(sortArray, (slotViewModel1, slotViewModel2) => slotViewModel1.Slot.SlotPositionInRack.CompareTo(slotViewModel2.Slot.SlotPositionInRack));

                    Slots.Clear();
                    Slots.AddRange(sortArray);
                }, Core.CurrentScheduler);
        }

        /// <summary>
        /// Defines the article meta infos.
        /// </summary>
        private void DefineRackMetaInfos()
        {
            if (null == Rack) return;

            // Commands are registered only when a rack is present, so with a null rack all command
            // properties stay null.
            RegistCommands();

            var supportedProducts = ServiceHelper.GroupService.GetGroupNames(Rack.Mlfb).ToList();
            // Any one of these group names marks the rack as a switch-type device and skips the
            // dimension ruler setting, which then stays false.
            if (supportedProducts.Contains("ExtenderModule") || supportedProducts.Contains("Switch") || supportedProducts.Contains("ScalanceS600"))
            {
                RackType = RackTypes.Swicht;
                return;
            }

            // Any value other than "Extension", including null, counts as a central rack.
            RackType = Rack.RackType == "Central" ? RackTypes.CentralRack : Rack.RackType == "Extension" ? RackTypes.ExtensionRack : RackTypes.CentralRack;

            CanShowRackDimensionRulers = Rack.Mlfb != "TALNEDOR_0000014-ET-200-AL";
        }

        /// <summary>
        /// Creates the slot view models.
        /// </summary>
        private IEnumerable<SlotViewModel> CreateSlotViewModels()
        {
            if (null == Rack)
            {
                return Enumerable.Empty<SlotViewModel>();
            }

            var slotAreas = new List<SlotViewModel>();
            // With any other type no slots are built and the list stays empty.
            switch (RackType)
            {
                case RackTypes.CentralRack:
                case RackTypes.ExtensionRack:
                    {
                        // Simple rack.
                        slotAreas.AddRange(GetSimpleRackSlots());
                        break;
                    }

                case RackTypes.Swicht:
                    {
                        // Rack (or more abstract a complex device) with switch content.
                        slotAreas.AddRange(GetSwitchRackSlots());
                        break;
                    }
            }

            return slotAreas;
        }

        /// <summary>
        /// Defines the slots.
        /// </summary>
        private void DefineSlots()
        {
            if (!RackType.HasValue)
            {
                return;
            }

            // The new slots are built before the old ones are disposed and cleared, and the field
            // is then pointed at the new collection. The getter never returns null, so the check
            // below always passes.
            var collection = new ObservableCollection<SlotViewModel>(CreateSlotViewModels().ToList());
            if (Slots != null)
            {
                Slots.ForEach(item => item.Dispose());
                Slots.Clear();
            }

            _slots = collection;
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();
            Rack = null;
            _rackType = null;
            Slots?.ForEach(item => item.Dispose());
            _slots = null;
            ArticleImage?.Dispose();
        }

        /// <inheritdoc />
        public override Article GetArticle()
        {
            return Rack;
        }

        /// <summary>
        /// Gets the base graphic.
        /// </summary>
        private void GetBaseGraphic()
        {
            if (null == Rack) return;

            // Skips exactly one refresh right after a fresh creation, so the new presenter is not
            // refreshed at once.
            if (_forbidGraphicRefresh)
            {
                _forbidGraphicRefresh = false;
                return;
            }

            if (null == ArticleImage)
            {
                GraphicMetaInfos metaInfo = new GraphicMetaInfos(
                    ServiceHelper.SolutionGraph,
                    ServiceHelper.ProductService,
                    ImageTypes.Mdc);

                ArticleImage = GraphicPresenterFactory.GetGraphicPresenter(Rack, metaInfo);
                RaisePropertyChanged("ArticleImage");
                _forbidGraphicRefresh = true;
            }
            else
            {
                ArticleImage.RefreshPresenter();
                RaisePropertyChanged("ArticleImage");
            }
        }

        /// <summary>
        /// Gets the simple rack slots.
        /// </summary>
        private IEnumerable<SlotViewModel> GetSimpleRackSlots()
        {
            if (Rack == null || Core == null) return Enumerable.Empty<SlotViewModel>();

            // Slots are ordered by their position in the rack, the same order CreateSlotAreaAsync
            // keeps.
            return Rack.GetSlots(ServiceHelper.SolutionGraph).OrderBy(s => s.SlotPositionInRack)
                .Select(slot => new SlotViewModel(Core, slot, _dialogService, _popupService, _iconProvider, _accessorFactory));
        }

        /// <summary>
        /// Gets the switch rack slots.
        /// </summary>
        private IEnumerable<SlotViewModel> GetSwitchRackSlots()
        {
            if (null == Rack) return Enumerable.Empty<SlotViewModel>();

            // Switch slot areas depend on the picture, so the picture is loaded first. Without it
            // there are no slots.
            GetBaseGraphic();
            if (null == ArticleImage) return Enumerable.Empty<SlotViewModel>();

            return Rack.GetSlots(ServiceHelper.SolutionGraph)
                .Select(slot => new
                {
                    slot,
                    foundGraphicArea = GraphicPresenterFactory.GetSuitableGraphicArea(slot, ArticleImage.SubImageAreas)
                })
                .Select(a =>
                    null != a.foundGraphicArea
                    ? new SlotViewModel(Core, a.slot, a.foundGraphicArea, _dialogService, _popupService, _iconProvider, _accessorFactory)
                    : new SlotViewModel(Core, a.slot, _dialogService, _popupService, _iconProvider, _accessorFactory, true))
                .ToList();
        }

        /// <summary>
        /// Determines whether this instance can execute the OnExportGraphicCommandExecute.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can execute the OnExportGraphicCommandExecute; otherwise, <c>false</c>.
        /// </returns>
        private bool OnExportGraphicCommandCanExecute()
        {
            return ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.ExportGraphic, ActionSource.Rack, Rack);
        }

        /// <summary>
        /// Called when [export graphic command execute].
        /// </summary>
        private void OnExportGraphicCommandExecute()
        {
            if (null == Rack) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ExportGraphic, ActionSource.Rack, Rack);
        }

        /// <summary>
        /// Called when [online support command execute].
        /// </summary>
        private void OnOnlineSupportCommandExecute()
        {
            if (null == Rack) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.OpenOnlineSupport, ActionSource.Rack, Rack.Mlfb);
        }

        /// <summary>
        /// Determines whether this instance can execute the OnShowPropertiesCommandExecute.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can execute the OnShowPropertiesCommandExecute; otherwise, <c>false</c>.
        /// </returns>
        private bool OnShowPropertiesCommandCanExecute()
        {
            if (Rack == null) return false;
            return ContextMenuHelper.RaiseCanExecuteContextAction(ContextMenuAction.ShowProperties, ActionSource.Rack, Rack);
        }

        /// <summary>
        /// Called when [show properties command execute].
        /// </summary>
        private void OnShowPropertiesCommandExecute()
        {
            if (null == Rack) return;

            ContextMenuHelper.RaiseExecuteContextAction(ContextMenuAction.ShowProperties, ActionSource.Rack, Rack);
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged("RackName");
            RaisePropertyChanged("Slots");
            RaisePropertyChanged("HasEditorText");
            RaisePropertyChanged("ConfiguredWidthText");
            RaisePropertyChanged("ConfiguredHeightText");
        }

        /// <summary>
        /// Refresh the data after a graphic export
        /// </summary>
        public void RefreshAfterGraphicExport()
        {
            Refresh();
            // Rebuilds the slots and disposes the old ones. For a switch rack this also refreshes
            // the picture via GetBaseGraphic.
            DefineSlots();
        }

        /// <inheritdoc />
        internal override void RefreshCommand()
        {
            base.RefreshCommand();
            ExportGraphicCommand?.RaiseCanExecuteChanged();
            ShowPropertiesCommand?.RaiseCanExecuteChanged();
            OnlineSupportCommand?.RaiseCanExecuteChanged();
            // IsSupportPossible has no backing field, so this notification is what makes the view
            // read it again.
            RaisePropertyChanged("IsSupportPossible");
        }

        /// <inheritdoc />
        internal override void RegistCommands()
        {
            base.RegistCommands();
            ExportGraphicCommand = new DelegateCommand(OnExportGraphicCommandExecute, OnExportGraphicCommandCanExecute);
            ShowPropertiesCommand = new DelegateCommand(OnShowPropertiesCommandExecute, OnShowPropertiesCommandCanExecute);
            OnlineSupportCommand = new DelegateCommand(OnOnlineSupportCommandExecute, () => null != Rack);
        }

        /// <summary>
        /// Tries to remove slot area.
        /// </summary>
        /// <param name="slotArea">The slot area.</param>
        public void TryRemoveSlotArea(SlotViewModel slotArea)
        {
            if (null == slotArea) return;
            // Matches by reference, so only an instance that is in Slots is removed and disposed.
            // Other instances are left alone.
            var item = Slots.FirstOrDefault(item1 => item1 == slotArea);
            if (null == item) return;

            Slots.Remove(item);
            item.Dispose();
        }

        /// <inheritdoc />
        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            ExportGraphicCommand = null;
            ShowPropertiesCommand = null;
            OnlineSupportCommand = null;
        }
    }
}

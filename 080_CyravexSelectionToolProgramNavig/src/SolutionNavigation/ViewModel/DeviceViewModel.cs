/*
 * Tree item for a device in the solution graph. It shows the device name followed by the device
 * type's short text in brackets, plus an icon and overlay badges for fail-safe and motion. It also
 * offers a fixed context menu of clipboard, edit, export, migration and library commands. A device
 * has no children and is always visible. It is dragged as its navigation object tagged
 * "Navigation". It accepts drops only on its top or bottom edge, when the dropped data is a
 * candidate for this device and the modifier allows the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.ComponentModel;
using Cyravex.DragAndDrop;
using Cyravex.Graph;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.Text;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class DeviceViewModel : ItemViewModel
    {
        #region Constructors and Destructors

        public DeviceViewModel(ISolutionGraph graph,
            IProjectNavigationObject navigationObject,
            IProjectNavigationServices projectNavigationServices,
            IKeyboardService keyboardService,
            IPopupService popupService,
            ItemViewModelBase parent,
            INavigationViewModelFactory navigationViewModelFactory,
            IChangeTrackingService changeTrackingService)
            : base(graph, navigationObject, projectNavigationServices, popupService, parent, changeTrackingService)
        {
            this._keyboardService = keyboardService;
        }

        #endregion

        private readonly IKeyboardService _keyboardService;

        public override object Data => new Tuple<IProjectNavigationObject, string>(this.NavigationObject, "Navigation");

        /// <summary>
        /// Every device-specific member below reads the device through this cast of the navigation
        /// object's Identifiable.
        /// </summary>
        public Device Device => (this.NavigationObject.Identifiable as Device)!;

        public override bool HasData => true;

        public IEnumerable<IconSource> OverlayIcon
        {
            get
            {
                // Yields zero, one or two badges, fail-safe first and then motion. Each
                // enumeration reads the device again, so the badges follow its current state.
                if (this.IsFailSafe)
                {
                    yield return new SvgIconSource("Device_Failsafe_Black");
                }

                // The motion badge is decided by MotionControlDeviceAnalyzer, not by
                // IsMotionControl, which reads the MotionEnabled graph property directly.
                if (new MotionControlDeviceAnalyzer().IsMotionEnabled(this.Device))
                {
                    yield return new SvgIconSource("Device_Motion_Black");
                }
            }
        }

        public override IconSource Icon
        {
            get
            {
                var icon = this.NavigationObject!.Icon;

                // Falls back to the generic device icon when the navigation object supplies none.
                if (icon != null)
                {
                    return new DynamicIconSource(icon);
                }

                return new SvgIconSource("Device_Black");
            }
        }

        /// <summary>
        /// Reads the "Failsafe" entry of the device's key/value data and treats it as a truthy
        /// flag.
        /// </summary>
        public bool IsFailSafe => ((KeyValueContainer<string, object>)this.Device)["Failsafe"].IsTruthy();

        public bool IsMotionControl => ((GraphElement)this.Device).GetProperty("MotionEnabled").IsTruthy();

        public override bool IsVisible => true;

        public override string Name
        {
            get
            {
                // Gets the short type text in the current culture. For a deprecated type, the
                // localized spare-parts note is appended with no separator, so a device "Axis1" of
                // type text "T" gives "Axis1 [T]", or "Axis1 [T<note>]" when deprecated.
                var deviceTypeText = this.ProjectNavigationServices.ProductService.GetTextShort(this.Device.DeviceTypeId, this.ProjectNavigationServices.LocaleAppComponent.CurrentCulture);

                if (this.ProjectNavigationServices.ProductService.IsDeviceTypeDeprecated(this.Device.DeviceTypeId))
                {
                    deviceTypeText += ((ITextProvider<string>)this.ProjectNavigationServices.TextAppComponent).GetText("OnlyOrderableViaSparePartsService");
                }

                return $"{base.Name} [{deviceTypeText}]";
            }
        }

        /// <summary>
        /// Id is the display text, so it changes with the culture and with the device type's
        /// deprecation state.
        /// </summary>
        public override string Id => this.Name;

        public string ToolTipFailsafe => ((ITextProvider<string>)this.ProjectNavigationServices.TextAppComponent).GetText("DeviceOverview.IsFailSafe");

        public override bool CanReceiveData(ReceiverData data)
        {
            if (data.InsertPosition != InsertPositions.Top && data.InsertPosition != InsertPositions.Bottom)
            {
                return false;
            }

            // Beyond the edge check, IsDropCandidate must accept the dropped data relative to this
            // device before the modifier is asked.
            if (!this.IsDropCandidate(data, this.Device))
            {
                return false;
            }

            return this.NavigationObject.Modifier.CanMove(data.Datas, data.InsertPosition);
        }

        #region Methods

        protected override IEnumerable<ItemViewModelBase> GetChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject)
        {
            // A device does not have children
            return Enumerable.Empty<ItemViewModelBase>();
        }

        /// <summary>
        /// Cut, Copy, Delete and Add to library receive the device as parameter, while the export
        /// and migration commands receive none.
        /// </summary>
        protected override IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands()
        {
            yield return new ContextMenuCommandViewModel("NAVI.SN.Cut", new CutCommand(), this.Device, new SvgIconSource("Cut_Black"), this._keyboardService);

            yield return new ContextMenuCommandViewModel("NAVI.SN.Copy", new CopyCommand(), this.Device, new SvgIconSource("Copy_Black"), this._keyboardService);

            yield return new ContextMenuCommandViewModel("NAVI.SN.Delete", new RemoveCommand(), this.Device, new SvgIconSource("TrashCan_Black"), this._keyboardService);

            // Uses the constructor that takes a plain ICommand, so it is not wrapped with the
            // keyboard service. It only switches this item into edit mode.
            yield return new ContextMenuCommandViewModel("NAVI.SN.10", new Microsoft.Practices.Prism.Commands.DelegateCommand(() => this.IsEditing = true), null, new SvgIconSource("Edit_Black"));

            // The shared separator splits the menu into clipboard and edit entries, export
            // entries, and the library entry.
            yield return ContextMenuCommandViewModel.Separator;

            yield return new ContextMenuCommandViewModel("MB.PM.TiaPortalExport", new TiaPortalOpennessExportCommand(), null, new SvgIconSource("Export_Black"), this._keyboardService);

            yield return new ContextMenuCommandViewModel("MB.PM.ExportHwConfig", new HwConfigExportCommand(), null, new SvgIconSource("Export_Black"), this._keyboardService);

            yield return new ContextMenuCommandViewModel("Navigation.SolutionGraph.Migration", new ShowMigrationWizardCommand(), null, new SvgIconSource("Export_Black"), this._keyboardService);

            yield return ContextMenuCommandViewModel.Separator;

            yield return new ContextMenuCommandViewModel("NAVI.SN.AddToLibrary", new AddToLibraryCommand(), this.Device, new SvgIconSource("Library_Black"), this._keyboardService);
        }

        #endregion
    }
}

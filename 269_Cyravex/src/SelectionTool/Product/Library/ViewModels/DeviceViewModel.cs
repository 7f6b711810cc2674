/*
 * Leaf node of the library tree that wraps a Device: it has no children, shows a bracketed short
 * type text and a fail-safe flag, and picks its SortName by where the device sits in the solution
 * graph. A device under an ExtensibleGroup sorts by its padded sibling position. An unconnected
 * device sorts with device priority. A device connected to a Project sorts with the default
 * priority by name and id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.Library.ViewModels
{
    public class DeviceViewModel : LibraryItemViewModel
    {
        public DeviceViewModel(ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent,
            ILibraryService libraryService, IDialogService dialogService, IKeyboardService keyboardService, Device device) : base(solutionGraph, productService, localeAppComponent, textAppComponent, libraryService, dialogService, keyboardService, device)
        {
        }

        public Device Device => (Device) Item;
        public string DeviceTypeText => $"[{ProductService.GetTextShort(Device.DeviceTypeId, LocaleAppComponent.CurrentCulture)}]";
        /// <summary>
        /// Items under an ExtensibleGroup report no data.
        /// </summary>
        public override bool HasData => !IsParentExtensibleGroup();
        public bool IsFailSafe => Device["Failsafe"].IsTruthy();
        public override bool IsIndented => false;
        protected override int SortPriority => DevicePriority;
        public string ToolTipFailsafe => TextAppComponent.GetText("DeviceOverview.IsFailSafe");
        protected override IEnumerable<LibraryItemViewModel> GetChildren()
        {
            // Devices are leaves, so the base Refresh builds an empty Children list for them.
            yield break;
        }

        private string GetDisplayIndex()
        {
            // Needs Parent set and its Children filled. The base Refresh adds all of a parent's
            // children before refreshing any of them. For example, 12 siblings give a width of 2,
            // so index 3 becomes "03" and string order matches numeric order.
            var parentsChildren = Parent.Children;
            var numberLength = parentsChildren.Count.ToString(CultureInfo.InvariantCulture).Length;

            var displayIndex = parentsChildren.IndexOf(this).ToString($"D{numberLength}", CultureInfo.InvariantCulture);

            return displayIndex;
        }

        private bool IsParentExtensibleGroup()
        {
            return SolutionGraph.GetParent<ExtensibleGroup>(Item) != null;
        }

        public override void Refresh()
        {
            base.Refresh();

            RaisePropertyChanged(() => DeviceTypeText);
            RaisePropertyChanged(() => IsFailSafe);
        }

        protected override void RefreshSortName()
        {
            if (IsParentExtensibleGroup())
            {
                var displayIndex = GetDisplayIndex();

                // For example, priority 2, index "03" and name "Pump" give "203#####Pump".
                SortName = $"{SortPriority}{displayIndex}#####{Name}";

                return;
            }

            // Only the first outgoing connection whose target is a Project is considered.
            var connectionToProject = SolutionGraph.GetDirectOutgoingConnections(Device, conn => conn.Target is Project).FirstOrDefault();

            if (connectionToProject == null)
            {
                SortName = $"{SortPriority}#####{Name}";
                return;
            }

            // Connected devices use the default priority and append Id after the name, so equal
            // names still give distinct sort names.
            SortName = $"{DefaultPriority}#####{Device.Name}{Device.Id}";
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Plugin.Wpf.Controls;
using Cyravex.Windows;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

    /// <inheritdoc />
    internal class WrapperPopupPresenter : IPopupPresenter
    {
        private readonly PopupRegion _region;

        /// <summary>
        /// Tracks whether each added popup is modal; the display order comes from the visual tree
        /// instead.
        /// </summary>
        private readonly IDictionary<PopupControl, bool> _popups = new Dictionary<PopupControl, bool>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WrapperPopupPresenter"/> class.
        /// </summary>
        /// <param name="region">The popup region.</param>
        public WrapperPopupPresenter(PopupRegion region)
        {
            _region = region;
            Name = region.RegionName;
        }

        /// <inheritdoc />
        public bool IsMaster => false;

        /// <inheritdoc />
        public string Name { get; }

        /// <summary>
        /// Closes all popups.
        /// </summary>
        internal void CloseAllPopups()
        {
            // The stack is a snapshot, so popups closing during the loop do not disturb the
            // enumeration.
            foreach (var popup in GetPopupsStack())
            {
                ClosePopup(popup);
            }
        }

       /// <summary>
       /// Closes the non modal popup.
       /// </summary>
       internal void CloseNonModalPopup()
        {
            // The first stack element is the last child of the panel, which is the topmost popup.
            var popup = GetPopupsStack().FirstOrDefault();
            if (popup is null)
            {
                return;
            }

            // Only close popups with a close button.
            if (!popup.IsCloseButtonVisible)
            {
                return;
            }

            _popups.TryGetValue(popup, out var modal);
            // A modal popup is only flagged to close, so it can finish on its own; a non-modal one
            // closes at once through its view model.
            if (modal)
            {
                popup.IsModalClosing = true;
            }
            else
            {
                ClosePopup(popup);
            }
        }

        /// <summary>
        /// Closes a popup.
        /// </summary>
        /// <param name="popup">The popup.</param>
        private static void ClosePopup(PopupControl popup)
        {
            // Popups whose data context is not a popup view model are left open.
            if (popup.DataContext is BasePopupViewModel viewModel)
            {
                viewModel.CloseCommand?.Execute();
            }
        }

       /// <summary>
       /// Gets the popups stack.
       /// </summary>
       /// <returns></returns>
       private Stack<PopupControl> GetPopupsStack()
        {
            // Query the popups stack via GUI elements instead of keeping the order in a
            // stack due to the async implementation. We cannot guarantee the uniqueness of the popup
            // then in every kind.
            var popupsGrid = _region.FindChildren<Grid>().FirstOrDefault(child => child.Name == "PART_PopupPanel");
            if (popupsGrid is null)
            {
                return new Stack<PopupControl>();
            }

            // Pushing children in panel order puts the last-added popup on top of the stack.
            return new Stack<PopupControl>(popupsGrid.Children.OfType<PopupControl>());
        }

        /// <inheritdoc />
        public void Add(PopupControl popup, bool modal)
        {
            // Adding the same control twice throws, since the map rejects duplicate keys.
            _popups.Add(popup, modal);
            _region.Show(popup, modal);
        }

        /// <inheritdoc />
        public void Remove(PopupControl popup)
        {
            // Hide is still called for popups that were never added here.
            if (_popups.ContainsKey(popup))
            {
                _popups.Remove(popup);
            }

            _region.Hide(popup);
        }
    }

using System.Collections.Generic;
using System.Windows.Input;

namespace Cyravex.Plugin
{
    #region Classes
    /// <summary>
    /// Settings for a catalog popup. Every property is optional and may be left null, and defaults
    /// apply where the comments say so.
    /// </summary>
    [PublicAPI]
    public class CatalogPopupDefinition
    {
        /// <summary>
        ///   Gets or sets the <see cref="ICommand" /> which is executed when the popup is canceled by the user.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        ///   Gets or sets the <see cref="ICommand" /> which is executed when the popup is closed.
        /// Note that it is not executed when the command specified by <see cref="CancelCommand"/> is executed.
        /// </summary>
        /// <value>The close command.</value>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        ///   Gets or sets the buttons which are shown in the header of the catalog popup.
        /// </summary>
        /// <value>The header buttons.</value>
        public PopupHeaderButtons HeaderButtons { get; set; }

        /// <summary>
        ///   Gets or sets the ID for the header which will be displayed in the popup.
        ///   If this value is null or empty, a default header will be shown.
        /// </summary>
        /// <value>Dialog header ID.</value>
        public string HeaderId { get; set; }

        /// <summary>
        /// Gets or set the position of the factory tile popup, if not set the popup will be shown at the upper left corner.
        /// </summary>
        public PopupPosition Position { get; set; }

        /// <summary>
        ///   Gets or sets the <see>
        ///            <cref>Catalog</cref>
        ///         </see>
        ///   which should be shown in the popup. If item is actually a catalog item the item is added inside "Root" folder
        ///   automatically.
        /// </summary>
        /// <value>Item to show in popup.</value>
        public Catalog Root { get; set; }

        /// <summary>
        /// Gets or sets the selection logic for this popup.<br />
        /// <c>ListView</c> is the default logic, the user can select up to <see cref="LimitSelection.SelectionLimit"/>
        /// entries at one time, and CAN already have assigned buffer entries.<br />
        /// Alternative selection logics are:
        /// <list type="bullet">
        /// <item>
        /// <c>InitialSelectionListView</c><br />
        /// Same as usual <c>ListView</c>; additionally, buffer entries are cleared initially, so the user
        /// has to make a new selection.
        /// </item>
        /// <item>
        /// <c>RadioButtons</c><br />
        /// The user can only select one entry at a time.
        /// </item>
        /// </list>
        /// </summary>
        public ICatalogSelection Selection { get; set; }

        /// <summary>
        /// Gets or sets the size of the new factory tile popup.
        /// </summary>
        public PopupSize Size { get; set; }

        /// <summary>
        ///   Gets or sets an object which can be used to set values in a device. Can be null.
        /// </summary>
        public ICatalogValueSetter ValueSetter { get; set; }

        /// <summary>
        /// Sits beside ValueSetter; both may be set, and nothing here forces a choice.
        /// </summary>
        public ICatalogValuesSetter ValuesSetter { get; set; }
    }

    /// <summary>
    /// Represents the result of a catalog popup. The result can contain n selections
    /// </summary>
    [PublicAPI]
    public sealed class CatalogPopupResult
    {
        /// <summary>
        /// Only the host creates results. The sequence is stored as given, not copied, so a lazy
        /// sequence is evaluated each time it is read.
        /// </summary>
        internal CatalogPopupResult(IEnumerable<CatalogResult> selections)
        {
            Selections = selections;
        }

        /// <summary>
        /// Gets all selected catalog entries.
        /// </summary>
        public IEnumerable<CatalogResult> Selections { get; }
    }

    /// <summary>
    /// Contains the results of one selected factory tile. Contains the selected item as well as the count of this item.
    /// </summary>
    [PublicAPI]
    public sealed class CatalogResult
    {
        /// <summary>
        /// Item may be null when no concrete entry was picked. Count is not checked for zero or
        /// below.
        /// </summary>
        internal CatalogResult(Catalog item, int count)
        {
            Item = item;
            Count = count;
        }

        /// <summary>
        /// Gets the selected factory catalog entry. Is set to <c>null</c> when the factory tile was queried but no factory concrete item was selected.
        /// </summary>
        public Catalog Item { get; }

        /// <summary>
        /// Gets the count of the currently selected items.
        /// </summary>
        public int Count { get; }
    }
    #endregion
}

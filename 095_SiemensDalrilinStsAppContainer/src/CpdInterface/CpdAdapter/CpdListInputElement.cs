using Sts.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    /// <summary>
    /// Adapter for list input element.
    /// </summary>
    public class CpdListInputElement : ICpdElementAdapter<string>, INotifyPropertyChanged
    {
        /// <summary>
        /// Element of the ATS APP.
        /// </summary>
        private readonly ListInputElement listInputElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CpdListInputElement"/> class.
        /// </summary>
        /// <param name="listInputElement"><see cref="ListInputElement"/> element</param>
        public CpdListInputElement(ListInputElement listInputElement)
        {
            // The element's changes are relayed for as long as this adapter exists. Nothing in
            // this class removes the handler.
            this.listInputElement = listInputElement;
            this.listInputElement.PropertyChanged += ListInputElement_PropertyChanged;
        }

        /// <summary>
        /// Called when property is changed in element.
        /// </summary>
        /// <param name="sender">sender of this event.</param>
        /// <param name="e">event arguments.</param>
        private void ListInputElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The engine's property name is ignored. Any change re-raises all four bound
            // properties, so the view re-reads each one.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayText)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVisible)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
        }

        /// <summary>
        /// Gets display text label (display text of the parameter element + unit).
        /// </summary>
        public string DisplayText => this.listInputElement.DisplayText;

        /// <summary>
        /// Gets list of items in the list input element.
        /// </summary>
        public IEnumerable<string> Items => this.listInputElement.Items.Select(l => l.Value);

        /// <summary>
        /// Gets list of items in the list input element with item detail.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ItemsWithDetails => this.listInputElement.ItemsDetails;

        /// <summary>
        /// Gets or sets value of the list input element.
        /// </summary>
        public string Value
        {
            // The engine stores an item key, but the view gets that item's text. A key that
            // matches no item shows the first item's text. Example: with items ("A","Star") and
            // ("B","Delta"), key "B" gives "Delta" and key "X" gives "Star".
            get => this.listInputElement.Items.Any(k => k.Key == this.listInputElement.Value) ? this.listInputElement.Items.First(k => k.Key == this.listInputElement.Value).Value : this.listInputElement.Items.FirstOrDefault().Value;
            set
            {
                // Setting the text already shown does nothing, so no update reaches the engine.
                if (this.Value.Equals(value))
                {
                    return;
                }

                // UpdateValue takes keys, so the chosen text is turned back into its key first.
                string key = this.GetKey(value);
                this.listInputElement.UpdateValue(key);
            }
        }

        /// <summary>
        /// Gets a value indicating whether gets visibility status of the element.
        /// </summary>
        public bool IsVisible => this.listInputElement.IsVisible;

        /// <summary>
        /// Gets a value indicating whether gets enable status of the element.
        /// </summary>
        public bool IsEnabled => this.listInputElement.IsEnabled;

        /// <summary>
        /// Gets unit of the input element.
        /// </summary>
        public string Unit => this.listInputElement.Unit;

        /// <summary>
        /// Property changed event to update view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Get key of the item.
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>string</returns>
        public string GetKey(string value)
        {
            // Text that matches no item maps to the first item's key. An unknown entry therefore
            // selects the first item. First throws when the item list is empty.
            return this.listInputElement.Items.Any(k => k.Value == value) ? this.listInputElement.Items.First(k => k.Value == value).Key : this.listInputElement.Items.First().Key;
        }

        /// <summary>
        /// get value of the item.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>string</returns>
        public string GetValue(string key)
        {
            // A null key skips the lookup and falls back to the first item's text, the same as an
            // unknown key.
            return key != null && this.listInputElement.Items.Any(k => k.Key == key) ? this.listInputElement.Items.First(k => k.Key == key).Value : this.listInputElement.Items.FirstOrDefault().Value;
        }
    }
}

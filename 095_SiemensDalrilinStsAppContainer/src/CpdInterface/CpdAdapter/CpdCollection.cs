using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sts.Engine.VirtualUI;
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    /// <summary>
    /// class modeling a cpd representation of a collection
    /// </summary>
    /// <typeparam name="TU">Type of sts collection item</typeparam>
    /// <typeparam name="T">Type of cpd collection item</typeparam>
    public class CpdCollection<TU,T>:INotifyPropertyChanged
    {
        /// <summary>
        /// Blocks parameterless construction so the wrapped elements and the mapper are always
        /// supplied.
        /// </summary>
        private CpdCollection()
        {

        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="CpdCollection{TU,T}"/> class.
        /// </summary>
        /// <param name="collectionElement">The collection element.</param>
        /// <param name="selectedItemId">The selected item identifier.</param>
        /// <param name="mappingFunction">The mapping function.</param>
        public CpdCollection(CollectionElement<TU> collectionElement, TextInputElement selectedItemId, Func<CollectionElement<TU>, IEnumerable<T>> mappingFunction)
        {
            // The mapping function is not checked, so a null mapper only fails when Collection is
            // read.
            if (collectionElement == null || selectedItemId == null)
            {
                throw new ArgumentNullException(string.Empty);
            }

            this.collectionElement = collectionElement;
            // Handlers are attached for the wrapper's lifetime and never removed, so the engine
            // elements keep this wrapper alive.
            this.collectionElement.PropertyChanged += CollectionElement_PropertyChanged;
            this.selectedItemId = selectedItemId;
            this.selectedItemId.PropertyChanged+=SelectedItemId_PropertyChanged;
            mapper = mappingFunction;
        }
        private readonly CollectionElement<TU> collectionElement;
        private readonly TextInputElement selectedItemId;

        /// <summary>
        /// Gets the Collection.
        /// </summary>
        /// <value>
        /// The mapped items.
        /// </value>
        public IEnumerable<T> Collection => mapper(collectionElement);

        /// <summary>
        /// Gets or sets the selected item identifier.
        /// </summary>
        public string SelectionId
        {
            get => selectedItemId.Value;
            // Writes go through the engine element's update, and its change event then raises
            // SelectionId here.
            set => selectedItemId.UpdateValue(value);
        }

        /// <summary>
        /// encapsulated mapping function
        /// </summary>
        private readonly Func<CollectionElement<TU>, IEnumerable<T>> mapper;

        /// <summary>
        /// Relays the engine selection change under this wrapper's property name, so bindings
        /// refresh.
        /// </summary>
        private void SelectedItemId_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectionId)));
        }

        /// <summary>
        /// Any property change on the engine collection is reported as a change of Collection,
        /// whichever property changed.
        /// </summary>
        private void CollectionElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Collection)));
        }
    }
}

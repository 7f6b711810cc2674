/*
 * Category is a named node that owns a list of Elements and turns every change into its own
 * ObjectChanged event. Its name is stored as a property in the inherited key/value container. The
 * element list is created lazily and hooked to CollectionChanged. Adding an element subscribes to
 * that element's ObjectChanged event, so changes to both the list and its members reach listeners
 * of the Category.
 */
using Cyravex.ComponentModel;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Cyravex.Structures
{
    [System.Diagnostics.DebuggerDisplay("Name={Name}")]
    public class Category : KeyValueContainer<string, object>, IStructuredContextItem, IEquatable<Category>
    {
        private ObservableCollection<Element> _elements;
        public Category(string name)
        {
            // An empty name is rejected too, but with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            Name = name;
        }

        public Element AddElement(Element element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            // Duplicates are judged by Element.Equals, not by reference, so an equal but distinct
            // instance is also refused.
            if (InternalElements.Any(e => e.Equals(element)))
            {
                throw new ArgumentException("element exists");
            }

            InternalElements.Add(element);
            element.ObjectChanged += OnElementObjectChanged;

            return element;
        }

        public void Clear()
        {
            // The element properties are cleared before the list is emptied, because after the
            // clear the elements can no longer be reached from here.
            ClearProperties();

            foreach (var element in Elements)
            {
                element.ClearProperties();
            }

            InternalElements.Clear();
        }

        /// <summary>
        /// Because this hides the base method with new, it runs only when called through a
        /// reference typed as Category.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            foreach (var element in Elements)
            {
                element.Dispose();
                element.ObjectChanged -= OnElementObjectChanged;
            }

            InternalElements.Clear();
            _elements.CollectionChanged -= OnElementsCollectionChanged;
        }

        public IEnumerable<Element> Elements => InternalElements;

        /// <summary>
        /// Two categories are equal when their names match, their element counts match, and each
        /// element here has an equal element in other. Order does not matter.
        /// </summary>
        public bool Equals(Category other)
        {
            if (Name != other.Name)
            {
                return false;
            }

            if (InternalElements.Count != other.Elements.Count())
            {
                return false;
            }

            foreach (var element in Elements)
            {
                if (other.Elements.FirstOrDefault(e => e.Equals(element)) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The first access creates the collection and attaches OnElementsCollectionChanged, so the
        /// event is hooked exactly once.
        /// </summary>
        private IList<Element> InternalElements
        {
            get
            {
                if (_elements != null) return _elements;
                _elements = new ObservableCollection<Element>();
                _elements.CollectionChanged += OnElementsCollectionChanged;
                return _elements;
            }
        }

        public string Name
        {
            // Name lives in the property store under the key "Name", so ClearProperties also
            // clears it.
            get { return this[PropertyNames.Name] as string; }
            set { this[PropertyNames.Name] = value; }
        }

        private void OnElementsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // List changes are reported with this Category, the current Elements and the original
            // collection arguments.
            InvokeObjectChanged(new ObjectChangedEventArgs(this, Elements, e));
        }

        protected virtual void OnElementObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // An element change is wrapped and re-raised, so listeners on the Category see changes
            // inside its elements.
            InvokeObjectChanged(new ObjectChangedEventArgs(e));
        }

        public void RemoveElement(Element element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            // Removing an element that is not present does nothing. The handler is detached before
            // removal, so a removed element no longer triggers events here.
            if (InternalElements.Any(e => e.Equals(element)))
            {
                element.ObjectChanged -= OnElementObjectChanged;
                InternalElements.Remove(element);
            }
        }

        public struct PropertyNames
        {
            public const string Id = "Id";
            public const string Name = "Name";
            public const string Type = "Type";
        }
    }
}

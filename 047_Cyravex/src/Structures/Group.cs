/*
 * Holds a named group of categories and passes their changes upward through the inherited
 * ObjectChanged event. Categories live in an observable collection that is created lazily. Its
 * change notifications, and the ObjectChanged event of each added category, are raised again as
 * this group's ObjectChanged. A listener on the group therefore sees both edits to the list and
 * edits inside any category. AddCategory subscribes to the category and RemoveCategory
 * unsubscribes, so categories must go through those two methods to keep that wiring right.
 */
using Cyravex.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;

namespace Cyravex.Structures
{
    [DebuggerDisplay("Name={Name}")]
    public class Group : KeyValueContainer<string, string>, IStructuredContextItem, IEquatable<Group>
    {
        private ObservableCollection<Category> _categories = null;
        /// <summary>
        /// The first access creates the collection and attaches its CollectionChanged handler, so
        /// the handler is attached once per collection.
        /// </summary>
        private IList<Category> InternalCategories
        {
            get
            {
                if (_categories == null)
                {
                    _categories = new ObservableCollection<Category>();
                    _categories.CollectionChanged += OnCategoriesCollectionChanged;
                }
                return _categories;
            }
        }

        public Group(string name)
        {
            // An empty name is rejected with the null-argument exception too.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            Name = name;
        }

        public string Name
        {
            get
            {
                return this["Name"];
            }
            set
            {
                this["Name"] = value;
            }
        }

        public Category AddCategory(Category category)
        {
            if (category == null)
                throw new ArgumentNullException("category");

            // Duplicates are judged by Category.Equals rather than by reference, so a distinct but
            // equal category is rejected.
            if (InternalCategories.Any(c => c.Equals(category)))
            {
                throw new ArgumentException("category exists");
            }

            InternalCategories.Add(category);
            category.ObjectChanged += OnCategoryObjectChanged;
            return category;
        }

        public IEnumerable<Category> Categories
        {
            get
            {
                return InternalCategories;
            }
        }

        public void Clear()
        {
            ClearProperties();

            foreach (var category in Categories)
            {
                category.Clear();
            }

            // Emptying the list raises a collection-change notification, which comes out as this
            // group's ObjectChanged.
            InternalCategories.Clear();
        }

        public void Dispose()
        {
            base.Dispose();

            foreach (var category in Categories)
            {
                category.Dispose();
                category.ObjectChanged -= OnCategoryObjectChanged;
            }

            InternalCategories.Clear();
            _categories.CollectionChanged -= OnCategoriesCollectionChanged;
        }

        #region IStructuredContextItem

        public bool Equals(Group other)
        {
            if (Name != other.Name)
                return false;
            // The groups are equal when they have the same name, the same count, and every own
            // category has an equal one in other.
            if (InternalCategories.Count != other.Categories.Count())
                return false;
            foreach (var category in Categories)
            {
                if (other.Categories.FirstOrDefault(c => c.Equals(category)) == null)
                    return false;
            }
            return true;
        }

        #endregion IStructuredContextItem

        private void OnCategoriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(this, InternalCategories, e));
        }

        private void OnCategoryObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            // A child's change is forwarded as a new event args built from the child's, so the
            // group's listeners hear of it.
            InvokeObjectChanged(new ObjectChangedEventArgs(e));
        }

        public void RemoveCategory(Category category)
        {
            if (category == null)
                throw new ArgumentNullException("category");
            if (InternalCategories.Any(c => c.Equals(category)))
            {
                category.ObjectChanged -= OnCategoryObjectChanged;
                InternalCategories.Remove(category);
            }
        }
    }
}

/*
 * Root of the tree of structured contexts, recording through the HasChanged flag whether its
 * contents changed. Contexts live in an observable collection that is created lazily. Edits to
 * that list, and the ObjectChanged event of each added context, are raised again as the
 * container's ObjectChanged and also set HasChanged. The exception is adding only empty contexts,
 * which leaves the flag alone. The query and bulk-removal methods walk every context, group and
 * category to reach the elements.
 */
using Cyravex.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Cyravex.Structures
{

    public class StructuredContextContainer : KeyValueContainer<string, string>, IStructuredContextItem
    {
        private ObservableCollection<StructuredContext> _contexts = null;

        public StructuredContext AddContext(StructuredContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            if (InternalContexts.Any(c => c.Equals(context)))
            {
                throw new ArgumentException("context exists");
            }
            InternalContexts.Add(context);
            context.ObjectChanged += OnContextObjectChanged;

            return context;
        }

        public void Clear()
        {
            ClearProperties();

            foreach (var context in Contexts)
            {
                context.Clear();
            }

            InternalContexts.Clear();
        }

        public IEnumerable<StructuredContext> Contexts
        {
            get
            {
                return InternalContexts;
            }
        }

        public void Dispose()
        {
            base.Dispose();

            foreach (var context in Contexts)
            {
                context.Clear();
                context.ObjectChanged -= OnContextObjectChanged;
            }

            InternalContexts.Clear();
            _contexts.CollectionChanged -= OnContextsCollectionChanged;
        }

        /// <summary>
        /// The query is deferred: the predicate is checked for null at once, but the tree is only
        /// walked when the result is enumerated, so the result reflects the contents at that time.
        /// </summary>
        public IEnumerable<Category> FindCategoriesWithElements(Func<Element, bool> predicate)
        {
            if (predicate == null)
                throw new ArgumentNullException("predicate");

            return Contexts
                .SelectMany(context => context.Groups
                .SelectMany(group => group.Categories
                .Where(c => c.Elements.Any(predicate))));
        }

        /// <summary>
        /// The change handlers below set this flag and nothing here resets it, so clearing it is
        /// left to the caller.
        /// </summary>
        public bool HasChanged
        {
            get;
            set;
        }

        private IList<StructuredContext> InternalContexts
        {
            get
            {
                if (_contexts == null)
                {
                    _contexts = new ObservableCollection<StructuredContext>();
                    _contexts.CollectionChanged += OnContextsCollectionChanged;
                }
                return _contexts;
            }
        }

        private void OnContextObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(e));
            // Any change inside a context, at any depth, marks the container as changed.
            HasChanged = true;
        }

        private void OnContextsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(this, InternalContexts, e));
            // Adding a context that has no groups, or whose elements all have empty names, does
            // not set HasChanged. Removing, replacing, moving or resetting always does, so Clear
            // sets it too.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems.Cast<StructuredContext>().Any(c => !c.IsEmpty()))
                {
                    HasChanged = true;
                }
            }
            else
            {
                HasChanged = true;
            }
        }

        public void RemoveContext(StructuredContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            if (InternalContexts.Any(g => g.Equals(context)))
            {
                context.ObjectChanged -= OnContextObjectChanged;
                InternalContexts.Remove(context);
            }
        }

        public void RemoveElements(Func<Element, bool> predicate)
        {
            var categories = Contexts
                .SelectMany(context => context.Groups
                .SelectMany(group => group.Categories));

            foreach (var category in categories)
            {
                // ToList takes a snapshot of the matching elements before any removal, so
                // RemoveElement does not change the sequence being enumerated.
                foreach (var element in category.Elements.Where(predicate).ToList())
                {
                    category.RemoveElement(element);
                }
            }
        }
    }
}

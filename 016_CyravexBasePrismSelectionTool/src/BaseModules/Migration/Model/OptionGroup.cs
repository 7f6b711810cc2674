/*
 * Keeps an ordered, change-tracked group of text items and reports every change to the group or to
 * any member through the group's own ObjectChanged event. AddIdentifiable places each new item by
 * its Sort value and subscribes to its changes. RemoveIdentifiable and Clear unsubscribe before
 * the item leaves the collection. The backing collection is created lazily on first access, and
 * its CollectionChanged handler is attached at that point. Dispose relies on Clear running before
 * that handler is detached.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public class OptionGroup : TextIdentifiable
    {
        private ObservableCollection<TextIdentifiable> _identifiablesTexts;

        public OptionGroup(Ids id, string textId) : base(id, textId)
        {
        }

        /// <summary>
        /// Throws on null or on an item already present by Equals. A passed sort is ignored while
        /// the group is empty, so the first item always gets 0. If no sort is given, it becomes one
        /// past the current maximum.
        /// </summary>
        public void AddIdentifiable(TextIdentifiable textIdentifiable, int? sort = null)
        {
            ArgumentNullException.ThrowIfNull(textIdentifiable, "textIdentifiable");

            if (InternalIdentifiables.Any(i => i.Equals(textIdentifiable))) 
                throw new ArgumentException("identifiable already exists");

            if (!InternalIdentifiables.Any()) sort = 0;
            if (sort == null) sort = InternalIdentifiables.Max(item => item.Sort) + 1;

            textIdentifiable.Sort = sort.Value;
            if (!InternalIdentifiables.Any())
            {
                InternalIdentifiables.Add(textIdentifiable);
            }
            else
            {
                // The item is inserted right after the last item whose Sort is strictly lower, so
                // it lands ahead of items with an equal Sort. For example, with sorts 0, 2, 5,
                // adding sort 2 goes to index 1, before the existing 2.
                TextIdentifiable? lastUnder = InternalIdentifiables.LastOrDefault(item => item.Sort < sort);
                var lastUnderIndex = lastUnder == null ? -1 : InternalIdentifiables.IndexOf(lastUnder);
                InternalIdentifiables.Insert(lastUnderIndex + 1, textIdentifiable);
            }

            textIdentifiable.ObjectChanged += OnIdentifiableChanged;
        }

        public IEnumerable<TextIdentifiable> Identifiables
        {
            // The items are re-sorted on each read, because Sort values can change after
            // insertion. OrderBy is stable, so ties keep their collection order.
            get { return InternalIdentifiables.OrderBy(i => i.Sort); }
        }

        protected ObservableCollection<TextIdentifiable> InternalIdentifiables
        {
            get
            {
                if (_identifiablesTexts != null) return _identifiablesTexts;
                _identifiablesTexts = [];
                _identifiablesTexts.CollectionChanged += OnIdentifiablesChanged;

                return _identifiablesTexts;
            }
        }

        /// <summary>
        /// Re-raises a structural change, such as an add, remove or reset, as a change of this
        /// group.
        /// </summary>
        private void OnIdentifiablesChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            OnObjectChanged(this, new ObjectChangedEventArgs(this, InternalIdentifiables, e));
        }

        private void OnIdentifiableChanged(object? sender, ObjectChangedEventArgs e)
        {
            OnObjectChanged(this, new ObjectChangedEventArgs(e));
        }

        public void RemoveIdentifiable(TextIdentifiable textIdentifiable)
        {
            ArgumentNullException.ThrowIfNull(textIdentifiable, "textIdentifiable");
            if (InternalIdentifiables.Any(g => g.Equals(textIdentifiable)))
            {
                // The handler is detached before removal, so a removed item no longer raises
                // events on the group.
                textIdentifiable.ObjectChanged -= OnIdentifiableChanged;
                InternalIdentifiables.Remove(textIdentifiable);
            }
        }

        public void Clear()
        {
            // Each member is unsubscribed and disposed before the collection is emptied. The group
            // therefore owns its items' lifetime.
            foreach (TextIdentifiable textIdentifiable in InternalIdentifiables)
            {
                textIdentifiable.ObjectChanged -= OnIdentifiableChanged;
                textIdentifiable.Dispose();
            }
            // The reset raised here still reaches OnIdentifiablesChanged, because the handler is
            // detached only afterwards in Dispose.
            InternalIdentifiables.Clear();
        }

        public override void Dispose()
        {
            Clear();
            InternalIdentifiables.CollectionChanged -= OnIdentifiablesChanged;
            base.Dispose();
        }
    }
}

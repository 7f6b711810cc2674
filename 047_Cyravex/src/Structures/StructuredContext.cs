/*
 * Holds a named context made of groups, forming the level between the container and the groups in
 * the tree of container, context, group, category and element. Groups sit in an observable
 * collection that is created lazily. Its change notifications, and the ObjectChanged event of each
 * added group, are raised again as this context's ObjectChanged, so changes anywhere below reach
 * the container. IsEmpty walks the tree to tell whether the context carries any named element. The
 * container uses that to decide whether adding the context counts as a change.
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
    public class StructuredContext : KeyValueContainer<string, string>, IStructuredContextItem, IEquatable<StructuredContext>
    {
        private ObservableCollection<Group> _groups = null;

        public StructuredContext(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            Name = name;
        }

        public IEnumerable<Group> Groups
        {
            get
            {
                return InternalGroups;
            }
        }

        /// <summary>
        /// The first access creates the collection and attaches the change handler; later accesses
        /// reuse it.
        /// </summary>
        private IList<Group> InternalGroups
        {
            get
            {
                if (_groups == null)
                {
                    _groups = new ObservableCollection<Group>();
                    _groups.CollectionChanged += OnGroupsCollectionChanged;
                }
                return _groups;
            }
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

        public Group AddGroup(Group group)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            // Duplicates are found with Group.Equals, which compares name and categories, so two
            // equal groups cannot both be added.
            if (InternalGroups.Any(g => g.Equals(group)))
            {
                throw new ArgumentException("group exists");
            }

            InternalGroups.Add(group);
            group.ObjectChanged += OnGroupObjectChanged;
            return group;
        }

        public void Clear()
        {
            ClearProperties();

            foreach (var group in Groups)
            {
                group.Clear();
            }

            InternalGroups.Clear();
        }

        public void Dispose()
        {
            base.Dispose();

            foreach (var group in Groups)
            {
                group.Clear();
                group.ObjectChanged -= OnGroupObjectChanged;
            }

            InternalGroups.Clear();
            _groups.CollectionChanged -= OnGroupsCollectionChanged;
        }

        #region IStructuredContextItem

        public bool Equals(StructuredContext other)
        {
            if (Name != other.Name)
                return false;
            // Equality is decided by the name, the group count, and an equal match in other for
            // every own group.
            if (InternalGroups.Count != other.Groups.Count())
                return false;

            foreach (var group in Groups)
            {
                if (other.Groups.FirstOrDefault(g => g.Equals(group)) == null)
                    return false;
            }

            return true;
        }

        #endregion IStructuredContextItem
        /// <summary>
        /// All returns true on an empty sequence, so a context with no groups, or with only groups
        /// that lack categories or elements, counts as empty. One element with Name "a" anywhere
        /// makes it non-empty.
        /// </summary>
        internal bool IsEmpty()
        {
            return Groups.All(IsEmpty);
        }

        private bool IsEmpty(Group group)
        {
            return group.Categories.All(IsEmpty);
        }

        private bool IsEmpty(Category category)
        {
            return category.Elements.All(IsEmpty);
        }

        private bool IsEmpty(Element element)
        {
            // Only Name is checked, so an element carrying just an Id or a Type still counts as
            // empty.
            return string.IsNullOrEmpty(element.Name);
        }

        private void OnGroupObjectChanged(object sender, ObjectChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(e));
        }

        private void OnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(this, InternalGroups, e));
        }

        public void RemoveGroup(Group group)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            // Nothing happens when no equal group is present; the handler is detached before the
            // removal.
            if (InternalGroups.Any(g => g.Equals(group)))
            {
                group.ObjectChanged -= OnGroupObjectChanged;
                InternalGroups.Remove(group);
            }
        }
    }
}

/*
 * Exposes an ExtensibleGroup node of the solution graph through read-only group interfaces, using
 * the graph services passed in. Scalar values come either from the group's own members or from its
 * string-keyed indexer. Key/value properties go through a PropertyContainer built once in the
 * constructor. Navigation methods query GraphServices.SolutionGraph and wrap each result in a new
 * accessor, so repeated calls return distinct instances. Equality for this class therefore
 * compares the wrapped group rather than identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ReadOnlyExtensibleGroupAccessor : ReadOnlyAccessorBase, IReadOnlyExtensibleGroup, IReadOnlyExtensibleGroupImplementation, IReadOnlyGroupImplementation
    {
        public ReadOnlyExtensibleGroupAccessor(IGraphAccessorServices graphServices, ExtensibleGroup extensibleGroup)
            : base(graphServices, extensibleGroup)
        {
            this.Properties = new PropertyContainer(extensibleGroup);
            ExtensibleGroup = extensibleGroup;
            Implementation = new GroupImplementation(graphServices, extensibleGroup);
        }

        protected GroupImplementation Implementation { get; }

        protected PropertyContainer Properties { get; }

        /// <summary>
        /// Requires both base equality and the same wrapped group. GetHashCode hashes only the
        /// group, which stays consistent because equal accessors always have equal groups.
        /// </summary>
        protected bool Equals(ReadOnlyExtensibleGroupAccessor other)
        {
            return
                base.Equals(other) &&
                ExtensibleGroup.Equals(other.ExtensibleGroup);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The pattern match rejects any object that is not this accessor type or a subclass of
            // it.
            return obj is ReadOnlyExtensibleGroupAccessor other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ExtensibleGroup.GetHashCode();
        }

        /// <summary>
        /// Routing through object.Equals handles null before the virtual Equals runs: two nulls
        /// compare equal, and a single null compares unequal.
        /// </summary>
        public static bool operator ==(ReadOnlyExtensibleGroupAccessor left, ReadOnlyExtensibleGroupAccessor right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(ReadOnlyExtensibleGroupAccessor left, ReadOnlyExtensibleGroupAccessor right)
        {
            return !object.Equals(left, right);
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return Properties.GetAllProperties();
        }

        public string GetProperty(string key)
        {
            return Properties.GetProperty(key);
        }

        /// <summary>
        /// The as cast yields null whenever the indexer returns something other than a string.
        /// </summary>
        public string Application => ExtensibleGroup["Application"] as string;

        public DateTime CreationTime => ExtensibleGroup.CreationTime;
        public string EditorName => ExtensibleGroup["Editor"] as string;

        public string ItemNotes => ExtensibleGroup["ItemNotes"] as string;

        public DateTime LastWriteTime => ExtensibleGroup.LastWriteTime;

        public IEnumerable<IReadOnlyDevice> GetDevices()
        {
            // The projection into new ReadOnlyDeviceAccessor instances is deferred until the
            // sequence is enumerated.
            return
                from d in ProjectHelper.GetDevices(GraphServices.SolutionGraph, ExtensibleGroup, false)
                select (IReadOnlyDevice)new ReadOnlyDeviceAccessor(GraphServices, d);
        }

        public IEnumerable<IReadOnlyGroup> GetGroups()
        {
            return
                from p in GraphServices.SolutionGraph.GetDirectChildren<Project>(ExtensibleGroup, false)
                select GroupAccessorFactory.ReadOnly(GraphServices, p);
        }

        public IReadOnlyGroup GetParent()
        {
            var project = GraphServices.SolutionGraph.GetParent<Project>(ExtensibleGroup);
            // A group with no parent Project in the graph, such as a root, returns null instead of
            // a wrapper.
            return project == null ? null : (IReadOnlyGroup)GroupAccessorFactory.ReadOnly(GraphServices, project);
        }

        /// <summary>
        /// Requires GraphServices to also implement IPrismGraphAccessorServices; otherwise the as
        /// cast gives null and reading Type throws.
        /// </summary>
        public ExtensibleGroupType Type => (GraphServices as IPrismGraphAccessorServices).ExtensibleGroupRepository.GetGroupType(ExtensibleGroup.GroupTypeId);

        public IEnumerable<IReadOnlyArticleContainer> GetContainers()
        {
            return
                from c in GraphServices.SolutionGraph.GetDirectChildren<ArticleContainer>(ExtensibleGroup, false)
                select (IReadOnlyArticleContainer)new ReadOnlyArticleContainerAccessor(GraphServices, c);
        }

        public ExtensibleGroup ExtensibleGroup { get; }

        public Project Project => ExtensibleGroup;

    }
}

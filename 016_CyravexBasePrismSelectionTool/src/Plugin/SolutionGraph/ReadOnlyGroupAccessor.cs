/*
 * Presents one Project node of the solution graph as a read-only group. Metadata comes from the
 * project's indexer and timestamps, and property lookups are delegated to a PropertyContainer.
 * Devices, child groups and the parent are fetched through the shared graph services, and each
 * result is wrapped in a new accessor. Equality and hashing rest on the wrapped project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ReadOnlyGroupAccessor
        : ReadOnlyAccessorBase, IReadOnlyGroup, IReadOnlyGroupImplementation
    {
        public ReadOnlyGroupAccessor(IGraphAccessorServices graphServices, Project project) : base(graphServices, project)
        {
            this.Properties = new PropertyContainer(project);
            this.Project = project;
            this.Implementation = new GroupImplementation(graphServices, project);
        }

        protected GroupImplementation Implementation { get; }
        protected PropertyContainer Properties { get; }

        protected bool Equals(ReadOnlyGroupAccessor other)
        {
            // Both the base check and the same project are required; Equals(object) has already
            // checked the exact runtime type, so a subclass instance never equals this class.
            return base.Equals(other) && Project.Equals(other.Project);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ReadOnlyGroupAccessor) obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the project, which stays consistent with equality because equal
            // accessors hold equal projects.
            return Project.GetHashCode();
        }

        public static bool operator ==(ReadOnlyGroupAccessor left, ReadOnlyGroupAccessor right)
        {
            // The static object Equals handles nulls before reaching the override, so two null
            // operands compare equal and one null compares unequal.
            return Equals(left, right);
        }

        public static bool operator !=(ReadOnlyGroupAccessor left, ReadOnlyGroupAccessor right)
        {
            return !Equals(left, right);
        }


        public IEnumerable<KeyValuePair<string, string>> GetAllProperties() => Properties.GetAllProperties();
        public string GetProperty(string key) => Properties.GetProperty(key);

        /// <summary>
        /// The "as" cast gives null, not an exception, when the stored value is not a string.
        /// </summary>
        public string Application => Project["Application"] as string;
        public DateTime CreationTime => this.Project.CreationTime;
        public string EditorName => Project["Editor"] as string;
        public string ItemNotes => Project["ItemNotes"] as string;

        public DateTime LastWriteTime => this.Project.LastWriteTime;

        public IEnumerable<IReadOnlyDevice> GetDevices()
        {
            // Select is deferred, so each device is wrapped only as the sequence is enumerated.
            return ProjectHelper.GetDevices(GraphServices.SolutionGraph, Project, false)
                .Select(d => new ReadOnlyDeviceAccessor(GraphServices, d));
        }

        public IEnumerable<IReadOnlyGroup> GetGroups()
        {
            return GraphServices.SolutionGraph.GetDirectChildren<Project>(this.Project, false)
                .Select(p => GroupAccessorFactory.ReadOnly(GraphServices, p));
        }


        public IReadOnlyGroup GetParent()
        {
            Project parent = GraphServices.SolutionGraph.GetParent<Project>(this.Project);
            // A project with no parent project yields null rather than an accessor.
            if (null == parent) return null;
            return GroupAccessorFactory.ReadOnly(GraphServices, parent);
        }

        public Project Project { get; }
    }
}

/*
 * Models a project node with persisted creation and last-write times, plus extension helpers that
 * build and query project structure in an ISolutionGraph. The helpers check their arguments, add
 * nodes to the graph, and then link them to a parent by adding a directed IdentifiableAssociation
 * edge from parent to child, skipping any edge that already exists. Devices and sub-projects are
 * read back as children of the project node. A navigation order is stored on the project as one
 * semicolon-joined property, "NavigationSorting", which GetSortList splits and SetSortList writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Collections;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class Project : Identifiable
    {
        private DateTime _creationTime;

        [PersistentAttribute]
        public DateTime CreationTime
        {
            get
            {
                return _creationTime;
            }
            set
            {
                // There is no equality check, so NotifyPropertyChanged is called on every
                // assignment.
                var oldValue = _creationTime;

                // manual operation on the fields
                _creationTime = value;

                // raise 'changed' event, pass both old and new value.
                NotifyPropertyChanged<DateTime>(() => CreationTime, oldValue);
            }
        }

        private DateTime _lastWriteTime;

        [PersistentAttribute]
        public DateTime LastWriteTime
        {
            get
            {
                return _lastWriteTime;
            }
            set
            {
                var oldValue = _lastWriteTime;

                // manual operation on the fields
                _lastWriteTime = value;

                // raise 'changed' event, pass both old and new value.
                NotifyPropertyChanged<DateTime>(() => LastWriteTime, oldValue);
            }
        }

        public Project(string name) : this(name, "Project")
        {
        }

        /// <summary>
        /// Subclasses use this constructor to set their own type tag; the public one always passes
        /// "Project".
        /// </summary>
        protected Project(string name, string type)
        {
            Name = name;
            Type = type;
        }

        protected Project(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // The values are assigned through the property setters, so NotifyPropertyChanged also
            // runs while an object is being deserialized.
            CreationTime = info.GetDateTime("CreationTime");
            LastWriteTime = info.GetDateTime("LastWriteTime");
        }

        public override object Clone()
        {
            // A project is built from the name alone, and CopyPropertiesTo then fills in the rest.
            var cloned = new Project(Name);
            CopyPropertiesTo(cloned);

            return cloned;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);

            info.AddValue("CreationTime", CreationTime);
            info.AddValue("LastWriteTime", LastWriteTime);
        }

        public new void Update(object obj)
        {
            // is returns false for null, so a null argument also throws an ArgumentException here.
            if (!(obj is Project))
            {
                throw new ArgumentException("obj is not of type Project");
            }

            base.Update(obj);
        }
    }

    /// <summary>
    /// Extension Methods for <see cref="Project"/>
    /// </summary>
    public static class ProjectHelper
    {
        public static void AddDevice(this ISolutionGraph graph, Project project, params Device[] devices)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            // All checks on project and on the array run before any device is added, but each
            // device is checked inside the loop. If a later element is null or already in the
            // graph, the devices before it stay added as nodes with no edge to the project.
            if (graph.Exists(project) == false)
            {
                throw new SolutionGraphException("project does not exist");
            }

            foreach (var device in devices)
            {
                if (null == device)
                {
                    throw new SolutionGraphException("elements of devices must not be null");
                }

                if (graph.Exists(device))
                {
                    throw new SolutionGraphException("device exists");
                }

                graph.AddNode(device);
            }

            // The flags are false because the project and every device were already checked above;
            // with an empty array nothing is added and no edge is created.
            Plug(graph, project, false, false, devices);

        }

        public static void AddProjects(ISolutionGraph graph, Project target, params Project[] newProjects)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            // The target's existence is checked before the array's null check, so a missing target
            // is reported even when newProjects is also null.
            if (graph.Exists(target) == false)
            {
                throw new SolutionGraphException("target does not exist");
            }

            if (newProjects == null)
            {
                throw new ArgumentNullException("newProjects");
            }

            foreach (var newProject in newProjects)
            {
                if (null == newProject)
                {
                    throw new SolutionGraphException("elements of 'newProjects' must not be null");
                }

                if (graph.Exists(newProject))
                {
                    throw new SolutionGraphException("source exists");
                }

                graph.AddNode(newProject);
            }

            Plug(graph, target, false, false, newProjects);
        }

        /// <summary>
        /// Creates an ArticleContainer of specified type.
        /// Valid container types:
        ///  - <see cref="SearchOption"/>
        ///  - <see cref="SelectionGroup"/>
        /// </summary>
        public static ArticleContainer CreateArticleContainer(ISolutionGraph solutionGraph, ExtensibleGroup group, string containerType)
        {
            // No arguments are checked; the new container is added as a node first, so the edge
            // below has both endpoints in the graph.
            var newArtConContainer = SolutionFactory.CreateArticleContainer(containerType);
            solutionGraph.AddNode(newArtConContainer);

            solutionGraph.AddEdge(new IdentifiableAssociation { Source = group, Target = newArtConContainer });

            return newArtConContainer;
        }

        public static IEnumerable<Device> GetDevices(ISolutionGraph graph, Project project, bool nameSorted = false)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == project)
            {
                throw new ArgumentNullException(nameof(project));
            }

            if (nameSorted)
            {
                // OrderBy is deferred and stable, so the graph is queried only when the result is
                // enumerated, and devices with the same name keep the order the graph returned
                // them in.
                return graph.GetNodesFromOutgoingEdges<Device>(project).OrderBy(device => device.Name);                                                            
            }

            return graph.GetNodesFromOutgoingEdges<Device>(project);
        }

        public static IEnumerable<Device> GetDirectDevices(this ISolutionGraph graph, Project project, bool nameSorted = false)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == project)
            {
                throw new ArgumentNullException(nameof(project));
            }

            if (nameSorted)
            {
                // The result comes from GetDirectChildren, whereas GetDevices uses
                // GetNodesFromOutgoingEdges.
                return graph.GetDirectChildren<Device>(project).OrderBy(d => d.Name);
            }

            return graph.GetDirectChildren<Device>(project);
        }

        public static IReadOnlyList<string> GetSortList(this Project project)
        {
            // A missing property, or a value that is not a string, gives null here and so an empty
            // list.
            var sortList = project.GetProperty("NavigationSorting") as string;
            // Empty segments are dropped, so "a;;b;" gives ["a","b"].
            return sortList?.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
        }

        /// <summary>
        /// Both callers in this class pass false for checkTarget and checkParams, because they have
        /// already checked the target, the array and each element themselves.
        /// </summary>
        private static void Plug(ISolutionGraph graph, Project target, bool checkTarget, bool checkParams, params Identifiable[] children)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            if (checkParams && children == null)
            {
                throw new ArgumentNullException("children");
            }

            if (checkTarget && graph.Exists(target) == false)
            {
                throw new SolutionGraphException("target does not exist");
            }

            foreach (var source in children)
            {
                if (checkParams && null == source)
                {
                    throw new SolutionGraphException("elements of children must not be null");
                }

                if (checkParams && graph.Exists(source) == false)
                {
                    throw new SolutionGraphException("device does not exist");
                }

                // Edges are added only when missing, so plugging the same child twice leaves one
                // edge.
                if (graph.ExistsEdge(target, source) == false)
                {
                    graph.AddEdge(new IdentifiableAssociation { Source = target, Target = source });
                }
            }
        }

        public static void RemoveAllDevices(ISolutionGraph graph, Project project)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == project)
            {
                throw new ArgumentNullException(nameof(project));
            }

            // ToList runs the lazy query before Remove changes the graph it reads from.
            var currentDevices = GetDevices(graph, project).ToList();

            graph.Remove(currentDevices);
        }

        public static void SetApplicationDescription(Project project, string applicationDescription)
        {
            if (null == project)
            {
                throw new ArgumentNullException(nameof(project));
            }

            // The description goes into the same "Application" entry that
            // SetDefaultApplicationContent resets to an empty string.
            project["Application"] = applicationDescription;
        }

        public static void SetDefaultApplicationContent(Identifiable identifiable)
        {
            identifiable["Application"] = string.Empty;
        }

        public static void SetSortList(this Project project, IEnumerable<string> items, ISolutionGraph graph)
        {
            // For an ExtensibleGroup the items are stored in the given order, and graph is not
            // read.
            if (project is ExtensibleGroup)
            {
                project.SetProperty("NavigationSorting", string.Join(";", items), true);
                return;
            }

            // The hash set holds the ids of the project's direct children so each item can be
            // checked against it quickly.
            var children = graph.GetDirectChildren<Identifiable>(project).Select(i => i.Id).ToHashSet();

            var front = new List<string>();
            var back = new List<string>();

            // Items keep their relative order within each part: for items [A,B,C] where only A is
            // a child id, the stored value is "B;C;A".
            foreach (var item in items)
            {
                if (children.Contains(item))
                {
                    back.Add(item);
                }
                else
                {
                    front.Add(item);
                }
            }

            project.SetProperty("NavigationSorting", string.Join(";", front.Concat(back)), true);
            
        }

        public static IEnumerable<Project> GetProjects(this ISolutionGraph graph, Project project)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            // Only direct children that are Projects are returned, so devices and other child
            // types are left out.
            return graph.GetDirectChildren<Project>(project);
        }

        public static void AddProject(ISolutionGraph graph, Project parent, Project project)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == parent)
            {
                throw new ArgumentNullException("parent");
            }

            if (null == project)
            {
                throw new ArgumentNullException("project");
            }

            // The parent must already be in the graph and the new project must not be, so a
            // project is never added twice through this call.
            if (graph.Exists(parent) == false)
            {
                throw new SolutionGraphException("missing solution");
            }

            if (graph.Exists(project))
            {
                throw new SolutionGraphException("solution exists");
            }

            graph.AddNode(project);

            // Even a just-added node is checked for an existing edge before the link from parent
            // to project is made.
            if (graph.ExistsEdge(parent, project) == false)
            {
                graph.AddEdge(new IdentifiableAssociation { Source = parent, Target = project });
            }
        }
    }
}

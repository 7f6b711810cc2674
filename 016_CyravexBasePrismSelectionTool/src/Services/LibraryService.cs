/*
 * Keeps a persistent library as a solution graph stored in user storage under one fixed file name.
 * The constructor deserializes that file. If loading throws, it logs a warning, backs up the file
 * and starts with an empty graph, and in every case it ensures the graph has a Solution node. Each
 * mutating method edits the graph and then calls OnChanged, which writes the whole graph back to
 * storage and raises Changed. GetLibrarySolutionGraph hands out the live graph, so direct edits to
 * it are persisted only when SaveChanges is called.
 */
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Logging;
using Cyravex.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class LibraryService : ILibraryService
    {
        private const string LibraryFileName = "library.tia";

        private readonly IAppSettings _appSettings;
        private readonly Solution _solution;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITiaFileSerializerFactory _tiaFileSerializerFactory;
        private readonly IUserStorageService _storage;

        public LibraryService(IUserStorageService storage, IAppSettings appSettings,
            ITiaFileSerializerFactory tiaFileSerializerFactory)
        {
            _storage = storage;
            _appSettings = appSettings;
            _tiaFileSerializerFactory = tiaFileSerializerFactory;
            using (Stream stream = _storage.Load(LibraryFileName))
            {
                var serializer = _tiaFileSerializerFactory.Construct();

                try
                {
                    // An empty stored file counts as no library: the graph stays unset and a new
                    // one is created below.
                    if (stream.Length > 0)
                    {
                        var element = XElement.Load(stream);
                        serializer.Deserialize(element);
                        _solutionGraph = serializer.SolutionGraph;
                    }
                }
                catch (Exception e)
                {
                    // Parsing or deserializing failed, so the unreadable file is backed up before
                    // any later OnChanged overwrites it under the same name.
                    GLog.Warning(this, e);
                    _storage.CreateBackup(LibraryFileName);
                }
            }

            // Covers both the empty-file case and a failed load.
            _solutionGraph ??= new SolutionGraph();

            _solution = _solutionGraph.GetSolution();
            // A graph without a solution gets one named "Library"; this exists only in memory
            // until the next save.
            if (null == _solution)
            {
                _solution = new Solution("Library");
                _solutionGraph.Add(_solution);
            }
        }

        public event EventHandler Changed;

        protected void OnChanged()
        {
            // The entire graph is serialized on every change, not just the edited part.
            var serializer = _tiaFileSerializerFactory.Construct(_solutionGraph);

            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms);
                _storage.Save(LibraryFileName, ms);
            }

            // Listeners are notified only after the save has returned.
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void AddSubGraph(Cyravex.Graph.IGraph graph)
        {
            // ToList enumerates the whole sequence returned by Insert, so any deferred insertion
            // work has run before OnChanged saves. The new subgraph is targeted at the library's
            // solution node.
            new LibraryInsertStrategy(_solutionGraph, null, _appSettings).Insert(new Cyravex.Graph.IGraph[] { graph }, new object[] { _solution }).ToList();
            OnChanged();
        }

        public void AddSubGraph(ISolutionGraph graph, Identifiable target)
        {
            // Same as the other overload, but the caller chooses the insertion target.
            new LibraryInsertStrategy(_solutionGraph, null, _appSettings).Insert(new Cyravex.Graph.IGraph[] { graph }, new object[] { target }).ToList();
            OnChanged();
        }

        public void CreateProject(Project target, string name)
        {
            var project = SolutionFactory.CreateProject(name);
            ProjectHelper.AddProjects(_solutionGraph, target, new[] { project });
            OnChanged();
        }

        public ISolutionGraph GetLibrarySolutionGraph()
        {
            return _solutionGraph;
        }

        public void Remove(Identifiable identifiable)
        {
            _solutionGraph.Remove(new[] { identifiable });
            OnChanged();
        }

        public void Remove(IEnumerable<Identifiable> identifiables)
        {
            _solutionGraph.Remove(identifiables);
            OnChanged();
        }

        public void Rename(Identifiable identifiable, string name)
        {
            // An unchanged name skips both the save and the Changed event.
            if (identifiable.Name == name)
            {
                return;
            }

            identifiable.Name = name;
            OnChanged();
        }

        public void SaveChanges()
        {
            OnChanged();
        }
    }
}

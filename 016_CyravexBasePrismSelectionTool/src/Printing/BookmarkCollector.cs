/*
 * Builds the bookmark tree of a combined Stimulsoft report from partial reports. Collect is called
 * once per partial report. A part tied to a graph element keeps its bookmark under that element,
 * merged if the element repeats. A part without an element has its bookmarks held to be appended
 * at the end. Both kinds record a priority for their bookmarks. AddBookmarksToReport runs after
 * all parts are collected: it names the root, optionally fills gaps and links child bookmarks
 * under parent ones, hangs top-level element bookmarks on the root, flattens untitled bookmarks,
 * optionally sorts, and sets engine V2 everywhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Algorithms.TopologicalSort;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    internal class BookmarkCollector
    {
        private const string Report = "Report";
        /// <summary>
        /// Bookmarks from parts that belong to no graph element, each group with its part's
        /// priority; AddFinalBookmarks appends them after sorting.
        /// </summary>
        private readonly List<Tuple<int, StiBookmark[]>> _additionalBookmarks = new List<Tuple<int, StiBookmark[]>>();
        /// <summary>
        /// Sort key per bookmark; a bookmark missing here sorts as 0, and Dictionary.Add throws if
        /// one bookmark is recorded twice.
        /// </summary>
        private readonly Dictionary<StiBookmark, int> _bookmarkPriorities = new Dictionary<StiBookmark, int>();
        private readonly Dictionary<Identifiable, StiBookmark> _bookmarksByBusinessObjects;
        /// <summary>
        /// For each printed element, the graph's children of it, without the element itself and
        /// limited to printed elements; used as topological-sort edges and to decide which
        /// bookmarks are nested rather than top-level.
        /// </summary>
        private readonly Dictionary<Identifiable, List<Identifiable>> _childrenMap;
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _graph;
        private readonly IReadOnlyList<Identifiable> _identifiables;
        private readonly Cyravex.Base.Text.ITextAppComponent _textAppComponent;

        public BookmarkCollector(Cyravex.Business.SelectionTool.Model.ISolutionGraph graph, Cyravex.Base.Text.ITextAppComponent textAppComponent, IReadOnlyList<Identifiable> identifiables)
        {
            _graph = graph;
            _textAppComponent = textAppComponent;
            _identifiables = identifiables;

            _bookmarksByBusinessObjects = new Dictionary<Identifiable, StiBookmark>();
            // ToDictionary throws if the same element appears twice in identifiables.
            _childrenMap = _identifiables.ToDictionary(i => i, i => _graph.GetChildren(i).Except(i.Yield()).Intersect(_identifiables).ToList());
        }

        private void AddBookmarks(StiReport report)
        {
            // With A bookmarked and B in A's child list, B lands in this set and is skipped below,
            // so B shows only through A's bookmark.
            HashSet<Identifiable> allChildren = _bookmarksByBusinessObjects.Keys.SelectMany(i => _childrenMap[i]).ToHashSet();
            // Top-level bookmarks are added in the order of _identifiables, and only for elements
            // that have a bookmark.
            foreach (StiBookmark b in _identifiables.Where(i => !allChildren.Contains(i)).Where(i => _bookmarksByBusinessObjects.ContainsKey(i)).Select(i => _bookmarksByBusinessObjects[i]))
            {
                report.Bookmark.Bookmarks.Add(b);
            }
        }

        public void AddBookmarksToReport(StiReport report, bool postProcessBookmarks, string rootBookmarkOverrideText)
        {
            SetMainBookmarkText(report, rootBookmarkOverrideText);

            // Gaps are filled before relations are fixed so new intermediate bookmarks get linked
            // too, and both precede AddBookmarks so nesting is known when roots are chosen.
            if (postProcessBookmarks)
            {
                CreateMissingBookmarks(report);
                FixBookmarkRelations();
            }

            AddBookmarks(report);

            // Flattening runs once everything hangs off the root, so untitled bookmarks at every
            // depth are reached.
            RemoveEmptyBookmarks(report.Bookmark);
            if (postProcessBookmarks)
            {
                // Sorting precedes appending the additional bookmarks, so those always follow the
                // element bookmarks.
                SortBookmarks(report);
                AddFinalBookmarks(report);
            }

            // Runs last so the appended bookmarks are switched as well.
            FixBookmarkEngineVersion(report);
        }

        private void AddFinalBookmarks(StiReport report)
        {
            // OrderBy is stable, so groups with equal priority keep the order they were collected
            // in.
            foreach (Tuple<int, StiBookmark[]> reports in _additionalBookmarks.OrderBy(b => b.Item1))
            {
                report.Bookmark.Bookmarks.AddRange(reports.Item2);
            }
        }

        public void Collect(Identifiable identifiable, PartialReport report)
        {
            StiBookmark b = AdjustBookmark(identifiable, report.Bookmark);

            // Only the part's direct child bookmarks get its priority here; the element bookmark
            // itself is ranked later by SortBookmarks.
            foreach (StiBookmark c in b.Bookmarks.OfType<StiBookmark>())
            {
                _bookmarkPriorities.Add(c, report.Priority);
            }

            if (!_bookmarksByBusinessObjects.ContainsKey(identifiable))
            {
                _bookmarksByBusinessObjects.Add(identifiable, b);
            }
            else
            {
                // For a repeated element only the new bookmark's children are kept, moved under
                // the first bookmark; the new bookmark itself is dropped.
                _bookmarksByBusinessObjects[identifiable].Bookmarks.AddRange(b.Bookmarks);
            }
        }

        public void Collect(PartialReport report)
        {
            StiBookmark[] bookmarks = report.Bookmark.Bookmarks.OfType<StiBookmark>().ToArray();
            _additionalBookmarks.Add(new Tuple<int, StiBookmark[]>(report.Priority, bookmarks));

            foreach (StiBookmark c in bookmarks)
            {
                _bookmarkPriorities.Add(c, report.Priority);
            }
        }

        private static StiBookmark AdjustBookmark(Cyravex.Graph.IGraphElement identifiable, StiBookmark reportBookmark)
        {
            // Only the generic root text is replaced by the element's name, and an empty
            // ComponentGuid is filled with a new GUID; other bookmarks pass through unchanged.
            if (reportBookmark.Text == Report)
            {
                reportBookmark.Text = identifiable.Name;

                if (string.IsNullOrEmpty(reportBookmark.ComponentGuid))
                {
                    reportBookmark.ComponentGuid = Guid.NewGuid().ToString();
                }
            }

            return reportBookmark;
        }

        private void CreateMissingBookmarks(StiReport report)
        {
            // Fresh visit markings for the sorter, one per element.
            Dictionary<Identifiable, Marking> markings = _identifiables.ToDictionary(i => i, a => new Marking());
            // Bookmarks created in this loop count for elements visited later, so visiting order
            // from the sorter decides which intermediate elements get one.
            foreach (Identifiable identifiable in new TopologicalSorter<Identifiable>(_identifiables, i => _childrenMap[i], i => markings[i]).Sort())
            {
                if (_bookmarksByBusinessObjects.ContainsKey(identifiable))
                {
                    continue;
                }

                Identifiable parent = _graph.GetParent(identifiable);
                if (null != parent && _bookmarksByBusinessObjects.ContainsKey(parent))
                {
                    // A bookmark is created only if a child of the element already has one; it
                    // reuses the parent's ComponentGuid and is nested under the parent.
                    if (_childrenMap[identifiable].Intersect(_bookmarksByBusinessObjects.Keys).Any())
                    {
                        StiBookmark parentBookmark = _bookmarksByBusinessObjects[parent];
                        StiBookmark bookmark = new StiBookmark(identifiable.Name, parentBookmark.ComponentGuid);
                        _bookmarksByBusinessObjects.Add(identifiable, bookmark);
                        parentBookmark.Bookmarks.Add(bookmark);
                    }
                }
                else
                {
                    // With no bookmarked parent the new bookmark stays unattached here;
                    // AddBookmarks puts it on the root unless a bookmarked element lists it as a
                    // child.
                    if (_childrenMap[identifiable].Intersect(_bookmarksByBusinessObjects.Keys).Any())
                    {
                        StiBookmark rootBookmark = report.Bookmark;
                        StiBookmark bookmark = new StiBookmark(identifiable.Name, rootBookmark.ComponentGuid);
                        _bookmarksByBusinessObjects.Add(identifiable, bookmark);
                    }
                }
            }
        }

        /// <summary>
        /// Covers both the generated and the manual bookmark trees, root and every descendant.
        /// </summary>
        private static void FixBookmarkEngineVersion(StiReport report)
        {
            report.Bookmark.Engine = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            report.ManualBookmark.Engine = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;

            FixBookmarkEngineVersion(report.Bookmark);
            FixBookmarkEngineVersion(report.ManualBookmark);
        }

        private static void FixBookmarkEngineVersion(StiBookmark bookmark)
        {
            bookmark.Engine = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            FixBookmarkEngineVersion(bookmark.Bookmarks);
        }

        private static void FixBookmarkEngineVersion(StiBookmarksCollection stiBookmarkBookmarks)
        {
            foreach (StiBookmark sb in stiBookmarkBookmarks)
            {
                sb.Engine = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
                FixBookmarkEngineVersion(sb.Bookmarks);
            }
        }

        private void FixBookmarkRelations()
        {
            foreach (KeyValuePair<Identifiable, StiBookmark> p in _bookmarksByBusinessObjects)
            {
                // Uses the graph's direct children rather than _childrenMap; the Contains check
                // keeps a bookmark already nested, e.g. by CreateMissingBookmarks, from being
                // added twice.
                foreach (Identifiable child in _graph.GetDirectChildren(p.Key).Where(i => _bookmarksByBusinessObjects.ContainsKey(i)))
                {
                    StiBookmark childBookmark = _bookmarksByBusinessObjects[child];
                    if (p.Value.Bookmarks.Contains(childBookmark))
                    {
                        continue;
                    }
                    p.Value.Bookmarks.Add(childBookmark);
                }
            }
        }

        private static IEnumerable<StiBookmark> GetAllChildBookmarks(StiBookmarksCollection bookmarkCollection)
        {
            Queue<StiBookmark> resultQueue = new Queue<StiBookmark>();

            foreach (StiBookmark o in bookmarkCollection)
            {
                resultQueue.Enqueue(o);
            }

            while (resultQueue.Count > 0)
            {
                StiBookmark parent = resultQueue.Dequeue();
                yield return parent;

                foreach (StiBookmark childBookmark in GetAllChildBookmarks(parent.Bookmarks))
                {
                    resultQueue.Enqueue(childBookmark);
                }
            }
        }

        private void RemoveEmptyBookmarks(StiBookmark bookmark)
        {
            // Walks backward so removals and insertions at index leave the entries still to visit
            // unshifted.
            for (int index = bookmark.Bookmarks.Count - 1; index >= 0; index--)
            {
                StiBookmark childBookmark = bookmark.Bookmarks[index];
                if (!string.IsNullOrWhiteSpace(childBookmark.Text))
                {
                    continue;
                }

                bookmark.Bookmarks.RemoveAt(index);

                // Children are inserted last to first at the same index, keeping their order: [X,
                // untitled{p, q}, Y] becomes [X, p, q, Y].
                for (int childIndex = childBookmark.Bookmarks.Count - 1; childIndex >= 0; childIndex--)
                {
                    StiBookmark childIndexBookmark = childBookmark.Bookmarks[childIndex];
                    bookmark.Bookmarks.Insert(index, childIndexBookmark);
                }
            }

            // Recursing after splicing means the moved children's own subtrees are processed too.
            foreach (StiBookmark b in bookmark.Bookmarks)
            {
                RemoveEmptyBookmarks(b);
            }
        }

        private void SetMainBookmarkText(StiReport report, string rootBookmarkOverrideText)
        {
            // Only null falls back to the localized text for key Report; an empty override is used
            // as given.
            report.Bookmark.Text = rootBookmarkOverrideText ?? _textAppComponent.GetText(Report);
        }

        private void Sort(StiBookmark bookmark)
        {
            // Snapshot taken before Clear empties the collection being reordered.
            StiBookmark[] bookmarks = bookmark.Bookmarks.OfType<StiBookmark>().ToList().ToArray();
            bookmark.Bookmarks.Clear();

            // Bookmarks without a priority sort as 0, and the stable OrderBy keeps ties in their
            // existing order.
            foreach (StiBookmark childBookmark in bookmarks.OrderBy(c => _bookmarkPriorities.ContainsKey(c) ? _bookmarkPriorities[c] : 0))
            {
                bookmark.Bookmarks.Add(childBookmark);
                Sort(childBookmark);
            }
        }

        private void SortBookmarks(StiReport report)
        {
            // Element bookmarks are ranked by position in _identifiables, e.g. [A, B, C] gives 0,
            // 1 and 2, on the same scale as part priorities.
            Dictionary<Identifiable, int> numbers = _identifiables.Select((i, n) => new { i, n }).ToDictionary(p => p.i, p => p.n);

            foreach (KeyValuePair<Identifiable, StiBookmark> p in _bookmarksByBusinessObjects)
            {
                _bookmarkPriorities.Add(p.Value, numbers[p.Key]);
            }

            Sort(report.Bookmark);
        }
    }
}

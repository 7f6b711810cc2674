/*
 * Assembles the pages of separately rendered partial reports into one Stimulsoft report, then adds
 * chapter numbers, page numbers and a table of contents. Pages are collected either per
 * identifiable or as additional pages, each tagged with its partial report's priority.
 * Identifiables are ordered by their position in the constructor's sequence, and each one's
 * partial reports by priority. Chapter numbers come from a hierarchy built over the solution graph
 * and go into components tagged "Header"; page numbers go into components tagged "Page".
 * GetIndexList reads those texts back, so it gives useful numbers only after AddChaptersToPages
 * and AddPageNumbers have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.Text;
using Cyravex.Graph;
using Cyravex.Text;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Helpers;

public class ReportPageHelper
{
  #region Constructors
  /// <summary>
  /// Every identifiable starts with an empty list of (priority, pages) entries, so later code can
  /// index the dictionary without checks. A duplicate identifiable makes ToDictionary throw.
  /// </summary>
  public ReportPageHelper(IEnumerable<Identifiable> identifiables)
  {
    _identifiables = identifiables;
    _pagesByIdentifiable = _identifiables.ToDictionary(i => i, _ => new List<Tuple<int, List<StiPage>>>());
  }
  #endregion // Constructors

  #region Public methods
  public void CollectIdentifiablePages(Identifiable identifiable, PartialReport report)
  {
    // An identifiable not passed to the constructor makes the indexer throw. Several partial
    // reports may be collected for one identifiable; they are sorted by priority later.
    _pagesByIdentifiable[identifiable].Add(Tuple.Create(report.Priority, report.Pages.ToList()));
  }

  public void CollectAdditionalPages(PartialReport report)
  {
    _additionalPages.Add(Tuple.Create(report.Priority, report.Pages.ToArray()));
  }

  public void AddPagesToReport(StiReport report)
  {
    var allPages = new List<StiPage>();

    var identifiablePriorities = GetIdentifiablePriorities();
    // Example: with identifiables A then B, and A holding reports of priority 2 and 1, the order
    // is A's priority-1 pages, A's priority-2 pages, then B's pages.
    var pages = _pagesByIdentifiable
                .OrderBy(p => identifiablePriorities[p.Key])
                .SelectMany(p => p.Value.OrderBy(x => x.Item1).SelectMany(y => y.Item2)).ToList();

    AddAdditionalPagesToReport(_additionalPages.OrderBy(p => p.Item1).ToList(), pages, allPages);
    // Drops the first page already rendered into the report, then appends the assembled pages
    // after whatever remains.
    report.RenderedPages.RemoveAt(0);
    report.RenderedPages.AddRange(allPages.ToArray());
  }

  private static void AddAdditionalPagesToReport(IReadOnlyCollection<Tuple<int, StiPage[]>> additionalPages, IReadOnlyCollection<StiPage> pages, List<StiPage> allPages)
  {
    // A priority-0 additional container acts as front matter placed before the identifiable pages.
    // Without one, every additional page follows them.
    if (additionalPages.Count > 0 && additionalPages.First().Item1 == 0)
    {
      // When that container has several pages, all of them lead, and the other containers follow
      // the identifiable pages.
      if (additionalPages.First().Item2.Length > 1)
      {
        allPages.AddRange(additionalPages.First().Item2);
        allPages.AddRange(pages);
        allPages.AddRange(additionalPages.Skip(1).SelectMany(p => p.Item2));
        return;
      }

      // Otherwise only the first additional page overall leads. If the priority-0 container is
      // empty, that page comes from the next container by priority.
      var additionalPageList = additionalPages.SelectMany(p => p.Item2).ToList();
      if (additionalPageList.Count != 0)
      {
        allPages.Add(additionalPageList.First());
        allPages.AddRange(pages);
        allPages.AddRange(additionalPageList.Skip(1));
        return;
      }

      allPages.AddRange(pages);
      return;
    }

    allPages.AddRange(pages);
    allPages.AddRange(additionalPages.SelectMany(p => p.Item2));
  }

  public void AddChaptersToPages(ISolutionGraph graph)
  {
    var hierarchyHelpers = GetTreeHierarchy(graph);
    // Identifiables are visited in constructor order. Those with no pages or no hierarchy entry
    // get no chapters.
    var orderedPageContainers = _pagesByIdentifiable.OrderBy(p => GetIdentifiablePriorities()[p.Key]);

    foreach (var (identifiable, pageList) in orderedPageContainers)
    {
      if (pageList.Count == 0)
      {
        continue;
      }

      var orderedPageContainers2 = pageList.OrderBy(pageContainer => pageContainer.Item1);
      var hierarchyHelper = hierarchyHelpers.FirstOrDefault(helper => helper.Element.Id == identifiable.Id);
      if (hierarchyHelper == null)
      {
        continue;
      }

      // A project gives one chapter to all its pages. A top-level project gets its LevelCount,
      // e.g. "2"; a nested one appends its LevelCount to the parent's dotted chapter, so "1." plus
      // 3 gives "1.3".
      if (identifiable is Project)
      {
        if (hierarchyHelper.ParentElement == null)
        {
          SetGroupPageChapters(orderedPageContainers2, $"{hierarchyHelper.LevelCount.ToString()}");
        }
        else
        {
          var parentElementChapter = ChapterViaHierarchy(hierarchyHelper.ParentElement);
          SetGroupPageChapters(orderedPageContainers2, $"{parentElementChapter}{hierarchyHelper.LevelCount.ToString()}");
        }
      }
      else
      {
        AddChaptersToArticlePages(orderedPageContainers2, hierarchyHelper);
      }
    }

    // Additional pages continue numbering after the last top-level entry; with no hierarchy
    // entries they start at 1.
    var additionalPageChapterNumber = hierarchyHelpers.LastOrDefault(helper => helper.Level == 1)?.LevelCount ?? 0;
    SetChaptersOfAdditionalPages(additionalPageChapterNumber);
  }

  private static void SetGroupPageChapters(IEnumerable<Tuple<int, List<StiPage>>> orderedPageContainers, string chapter)
  {
    foreach (var (_, pages) in orderedPageContainers)
    {
      foreach (var page in pages)
      {
        SetPageChapterNumber(page, chapter);
      }
    }
  }

  private static void AddChaptersToArticlePages(IEnumerable<Tuple<int, List<StiPage>>> orderedPageContainers, TstTreeHierarchyEntity hierarchyEntity)
  {
    var pageCounterForChapterNumber = 1;
    foreach (var (_, pages) in orderedPageContainers)
    {
      foreach (var page in pages)
      {
        var chapter = "1";
        if (hierarchyEntity.ParentElement != null)
        {
          chapter = ChapterViaHierarchy(hierarchyEntity.ParentElement);
          SetPageChapterNumber(page, $"{chapter}{hierarchyEntity.LevelCount}.{pageCounterForChapterNumber}");
        }
        else
        {
          SetPageChapterNumber(page, $"{chapter}.{pageCounterForChapterNumber}");
        }
      }

      pageCounterForChapterNumber++;
    }
  }

  /// <summary>
  /// Walks up to the root, putting each ancestor's LevelCount in front, so the result keeps a
  /// trailing dot. Example: an entity with LevelCount 3 under a root with LevelCount 2 yields
  /// "2.3."; a root alone with LevelCount 2 yields "2.".
  /// </summary>
  private static string ChapterViaHierarchy(TstTreeHierarchyEntity hierarchyEntity, string currentChapter = "")
  {
    return hierarchyEntity.ParentElement == null ? $"{hierarchyEntity.LevelCount.ToString()}.{currentChapter}" : ChapterViaHierarchy(hierarchyEntity.ParentElement, $"{hierarchyEntity.LevelCount.ToString()}.{currentChapter}");
  }

  public void AddPageNumbers(ITextAppComponent textAppComponent)
  {
    // Only the pages returned by GetIdentifiablePagesWithOrderList are numbered and counted, so
    // pageCount can be smaller than the report's page count.
    var allPages = GetIdentifiablePagesWithOrderList();

    var pageCount = allPages.Length;
    // These texts are kept in fields because AddPageNumberToPage reads them to write "<page text>
    // <n> <from text> <count>".
    _pageText = textAppComponent.GetText("PDF.EXP.DIS8");
    _fromText = textAppComponent.GetText("PDF.EXP.From");
    for (var pageNumber = 1; pageNumber <= pageCount; pageNumber++)
    {
      AddPageNumberToPage(allPages, pageNumber, pageCount, textAppComponent);
    }
  }

  private void AddPageNumberToPage(IReadOnlyList<StiPage> allPages, int pageNumber, int pageCount, ITextAppComponent textAppComponent)
  {
    // Every component tagged "Page" gets the text; a tagged component that is not a StiText is
    // skipped.
    foreach (var stiText in ((StiContainer)allPages[pageNumber - 1]).GetComponents().Cast<StiComponent>()
      .Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "Page").Select(comp => comp as StiText))
    {
      if (stiText != null)
      {
        stiText.Text.Value = _pageText + " " + pageNumber + " " + _fromText + " " + pageCount;
      }
    }
  }

  private StiPage[] GetIdentifiablePagesWithOrderList()
  {
    var identifiablePriorities = GetIdentifiablePriorities();

    var identifiablePages = _pagesByIdentifiable
                            .OrderBy(p => identifiablePriorities[p.Key])
                            .SelectMany(p => p.Value.OrderBy(x => x.Item1).SelectMany(y => y.Item2));

    // Additional pages join the numbering only when more than one container was collected, and
    // then without the last page overall.
    return _additionalPages.Count > 1 ?
      identifiablePages.Concat(GetOrderListPage()).ToArray() :
      identifiablePages.ToArray();
  }

  private IEnumerable<StiPage> GetOrderListPage()
  {
    // Sorts the containers by priority, flattens them and drops the final page; Reverse, Skip(1),
    // Reverse removes the last element. Example: p1, p2, p3 become p1, p2.
    return _additionalPages
           .OrderBy(p => p.Item1)
           .SelectMany(p => p.Item2)
           .Reverse()
           .Skip(1)
           .Reverse();
  }

  private void SetChaptersOfAdditionalPages(int chapterCounter)
  {
    // Containers are taken in collection order, not priority order, and the last collected
    // container gets no chapter. Example: with chapterCounter 3 and three containers, the first
    // two are numbered "4" and "5".
    for (var i = 0; i < _additionalPages.Count - 1; i++)
    {
      chapterCounter++;

      foreach (var page in _additionalPages[i].Item2)
      {
        SetPageChapterNumber(page, chapterCounter.ToString());
      }
    }
  }

  private static void SetPageChapterNumber(StiContainer? page, string chapter)
  {
    if (page == null)
    {
      return;
    }

    foreach (StiComponent cmp in page.GetComponents())
    {
      var text = cmp as StiText;
      if (string.IsNullOrEmpty(text?.Text.Value) || cmp.TagValue == null || cmp.TagValue.ToString() != "Header")
      {
        continue;
      }

      // A "{0}" placeholder in the header receives the chapter. Otherwise the chapter and a space
      // are put in front, so running this twice on a page adds the number twice.
      if (text.Text.Value.Contains("{0}"))
      {
        text.Text.Value = string.Format(text.Text.Value, chapter);
      }
      else
      {
        text.Text.Value = chapter + " " + text.Text.Value;
      }
    }
  }

  public IList<IndexDataObject> GetIndexList(ISolutionGraph graph)
  {
    var indexList = new List<IndexDataObject>();
    var identifiablePriorities = GetIdentifiablePriorities();

    var orderedPageContainers = _pagesByIdentifiable
                                .OrderBy(p => identifiablePriorities[p.Key]);

    // Among the additional pages, only the container with priority exactly 10 gets an index entry.
    // If several match, the first collected is used.
    var additionalPages = _additionalPages.FirstOrDefault(pageContainer => pageContainer.Item1 == 10);

    var hierarchyHelpers = GetTreeHierarchy(graph);

    foreach (var (identifiable, pages) in orderedPageContainers)
    {
      if (pages.Count == 0)
      {
        continue;
      }

      var orderedPageContainers2 = pages.OrderBy(pageContainer => pageContainer.Item1);

      if (identifiable is Solution)
      {
        continue;
      }

      // Reads the number that AddPageNumbers wrote on the first page. A failed parse leaves 0,
      // which becomes an empty page string below.
      _ = int.TryParse(GetPageNumber(orderedPageContainers2.SelectMany(c => c.Item2).FirstOrDefault()), out int pageNumber);
      var hierarchyHelper = hierarchyHelpers.FirstOrDefault(helper => helper.Element.Id == identifiable.Id);
      if (hierarchyHelper == null)
      {
        continue;
      }

      // Cutting at the last dot removes the trailing dot from ChapterViaHierarchy, so "2.3."
      // becomes "2.3".
      string chapter = ChapterViaHierarchy(hierarchyHelper);
      indexList.Add(pageNumber == 0
        ? new IndexDataObject(identifiable.Name ?? "", string.Empty, true, chapter.Substring(0, chapter.LastIndexOf(".")) ?? "")
        : new IndexDataObject(identifiable.Name ?? "", pageNumber.ToString(), true, chapter.Substring(0, chapter.LastIndexOf(".")) ?? ""));

      // A project gets only its group entry; each article page gets a non-group entry taken from
      // its header.
      if (identifiable is Project)
      {
        continue;
      }

      foreach (var pageContainer in orderedPageContainers2)
      {
        foreach (var page in pageContainer.Item2)
        {
          _ = int.TryParse(GetPageNumber(page), out pageNumber);
          string chapterFromHeader = GetChapterFromPageWithChapterNumber(page);
          if (string.IsNullOrEmpty(chapterFromHeader))
          {
            continue;
          }

          string chapterNumber = ExtractChapterNumber(chapterFromHeader);
          if (!string.IsNullOrEmpty(chapterNumber))
          {
            chapterFromHeader = chapterFromHeader.Replace(chapterNumber, string.Empty);
          }
          indexList.Add(new IndexDataObject(chapterFromHeader, pageNumber.ToString(), false, chapterNumber));
        }
      }
    }

    if (additionalPages == null)
    {
      return indexList;
    }

    // The page number and header for this entry both come from the first page of the priority-10
    // container.
    _ = int.TryParse(GetPageNumber(additionalPages.Item2.First()), out int pageNumber2);

    string orderListHeader = GetChapterFromPageWithChapterNumber(additionalPages.Item2.First());
    if (string.IsNullOrEmpty(orderListHeader))
    {
      return indexList;
    }

    string orderChapterNumber = ExtractChapterNumber(orderListHeader);
    if (!string.IsNullOrEmpty(orderChapterNumber))
    {
      orderListHeader = orderListHeader.Replace(orderChapterNumber, string.Empty);
    }

    indexList.Add(new IndexDataObject(orderListHeader, pageNumber2.ToString(), true, orderChapterNumber));

    return indexList;
  }

  private static string ExtractChapterNumber(string chapter)
  {
    // Matches up to ten "digits plus any character" pairs from the start of the string, and the
    // match may be empty. Each pair takes a whole number, so "2.3.1 Pumps" yields "2.3.1 ", and a
    // multi-digit part such as "12." yields "12.". The separator is an unescaped dot, so any
    // character after a digit counts.
    var regex = new Regex(@"(\d+.){0,10}");
    var match = regex.Match(chapter);
    return match.Groups[0].Value;
  }

  private static string GetPageNumber(StiContainer? page)
  {
    if (page == null)
    {
      return string.Empty;
    }

    foreach (var stiText in ((StiContainer)page).GetComponents().Cast<StiComponent>()
      .Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "Page").Select(comp => comp as StiText))
    {
      if (stiText != null)
      {
        // Takes the second space-separated word. That word is the page number only when the page
        // text itself contains no space.
        return stiText.Text.Value.Split(' ').Skip(1).First();
      }
    }

    return string.Empty;
  }

  private static string GetChapterFromPageWithChapterNumber(StiContainer page)
  {
    // Returns the first non-empty text tagged "Header", or an empty string when there is none.
    foreach (StiComponent cmp in page.GetComponents())
    {
      var text = cmp as StiText;
      if (string.IsNullOrEmpty(text?.Text.Value) || cmp.TagValue == null || cmp.TagValue.ToString() != "Header")
      {
        continue;
      }

      return text.Text.Value;
    }

    return string.Empty;
  }

  private IList<TstTreeHierarchyEntity> GetTreeHierarchy(ISolutionGraph graph)
  {
    var hierarchyHelpers = new List<TstTreeHierarchyEntity>();
    // Entries are appended in constructor order. A parent is found only if it appears earlier and
    // has pages; otherwise the child is placed at level 1.
    foreach (var identifiable in _identifiables)
    {
      var parent = graph.GetParent(identifiable);
      // Identifiables without pages, and Solutions, get no entry. The page list is looked up by Id
      // rather than by dictionary key.
      if (_pagesByIdentifiable.First(p => p.Key.Id == identifiable.Id).Value.Count == 0 || identifiable is Solution)
      {
        continue;
      }

      // A project whose parent is neither a Solution nor a different project gets no entry, and so
      // gets no chapter and no index entry.
      if (identifiable is Project)
      {
        if (parent is Solution)
        {
          hierarchyHelpers.Add(new TstTreeHierarchyEntity(identifiable, 1, GetHierarchyLevelCount(hierarchyHelpers, 1)));
        }
        else if (parent.Id != identifiable.Id && parent is Project)
        {
          SetHierarchyAccordingToParent(identifiable, parent, hierarchyHelpers);
        }
      }
      else
      {
        SetHierarchyAccordingToParent(identifiable, parent, hierarchyHelpers);
      }
    }

    return hierarchyHelpers;
  }

  private static void SetHierarchyAccordingToParent(IGraphElement child, IGraphElement parent, IList<TstTreeHierarchyEntity> hierarchyHelpers)
  {
    TstTreeHierarchyEntity? parentHelper = hierarchyHelpers.FirstOrDefault(helper => helper.Element.Id == parent.Id);
    hierarchyHelpers.Add(parentHelper != null ? AddParentHierarchyEntity(child, parentHelper, hierarchyHelpers, parent) : new TstTreeHierarchyEntity(child, 1, GetHierarchyLevelCount(hierarchyHelpers, 1)));
  }

  private static TstTreeHierarchyEntity AddParentHierarchyEntity(IGraphElement child, TstTreeHierarchyEntity parentHelper, IList<TstTreeHierarchyEntity> hierarchyHelpers,
    IGraphElement parent)
  {
    return new TstTreeHierarchyEntity(child, parentHelper.Level + 1, GetHierarchyLevelCount(hierarchyHelpers, parentHelper.Level + 1, parentHelper), hierarchyHelpers.First(helper => helper.Element.Id == parent.Id));
  }

  /// <summary>
  /// LevelCount is the sibling number at a level: one more than the last entry at that level, or 1
  /// if there is none. With a parent, only entries after the parent's position are searched,
  /// whatever their parent is. Example: top-level projects get 1, 2, 3 in order.
  /// </summary>
  private static int GetHierarchyLevelCount(IList<TstTreeHierarchyEntity> hierarchyHelpers, int level, TstTreeHierarchyEntity? parentHelper = null)
  {
    if (parentHelper != null)
    {
      int parentHelperIndex = hierarchyHelpers.IndexOf(parentHelper);
      return RetrieveHierarchyLevelCount(hierarchyHelpers.Skip(parentHelperIndex + 1).LastOrDefault(helper => helper.Level == level));
    }

    return RetrieveHierarchyLevelCount(hierarchyHelpers.LastOrDefault(helper => helper.Level == level));
  }

  private static int RetrieveHierarchyLevelCount(TstTreeHierarchyEntity? helper)
  {
    return helper == null ? 1 : helper.LevelCount + 1;
  }

  private IDictionary<Identifiable, int> GetIdentifiablePriorities()
  {
    // Priority is the position in the constructor's sequence; the dictionary is rebuilt on every
    // call.
    return _identifiables.Select((identifiable, priority) => new { identifiable, priority }).ToDictionary(pair => pair.identifiable, pair => pair.priority);
  }
  #endregion // Public methods

  #region Private fields
  /// <summary>
  /// Its order sets the order of identifiables, and each caller enumerates it again.
  /// </summary>
  private readonly IEnumerable<Identifiable> _identifiables;
  private readonly Dictionary<Identifiable, List<Tuple<int, List<StiPage>>>> _pagesByIdentifiable;
  /// <summary>
  /// Each entry pairs a partial report's priority with its pages, kept in collection order.
  /// </summary>
  private readonly List<Tuple<int, StiPage[]>> _additionalPages = [];
  private string _pageText;
  private string _fromText;
  #endregion // Private fields
}

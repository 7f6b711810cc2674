using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Logging;
using Cyravex.Shared.Collections;

namespace Cyravex.Plugin.Wpf.Controls.Carousel;

/// <summary>
/// Serves single items from pages fetched in the background; pages are cached per page index and
/// dropped once unread for longer than the page timeout.
/// </summary>
internal class Paginator<TData>
{
    private readonly int _pageSize;
    private readonly IDataProvider<TData> _provider;
    private readonly TimeSpan _pageTimeout;
    private readonly ConcurrentDictionary<int, PageData> _pages = new();

    public Paginator(IDataProvider<TData> provider, int pageSize, TimeSpan pageTimeout)
    {
        _provider = provider;
        _pageSize = pageSize;
        _pageTimeout = pageTimeout;
    }

    private void CleanPages()
    {
        foreach (var pageIndex in _pages.Keys)
        {
            // Age is measured from the last read, so a page read often stays cached however old it
            // is.
            if (DateTime.Now - _pages[pageIndex].LastAccessTime <= _pageTimeout) continue;
            // ReSharper disable once UnusedVariable
            var result = _pages.TryRemove(pageIndex, out var _);
        }
    }

    public async Task<TData?> GetElement(int index)
    {
        // First: load the data.
        var pageIndex = index / _pageSize;
        // Example: with page size 20, index 45 is page 2, item 5.
        var itemIndex = index % _pageSize;

        var pageContent = await LoadPage(pageIndex);
        // A failed count is logged and read as 0, which stops the next page from being preloaded.
        var count = await GetItemCount();

        // Second: quietly load the rest.
        StartLoadingSurroundingPages(itemIndex, pageIndex, count);

        // Every call to GetElement() cleans the pages, it can be used to manage the life cycle of content data wihtout any timers
        CleanPages();

        // Third: return the single element.
        return pageContent.Count > itemIndex ? pageContent[itemIndex] : default;
    }

    private async Task<int> GetItemCount()
    {
        var result = 0;
        try
        {
            result = await _provider.GetCount();
        }
        catch (Exception e)
        {
            GLog.Error(this, e, "Failed to GetCount() from DataProvider " + _provider.GetType().AssemblyQualifiedName);
        }

        return result;
    }

    /// <summary>
    /// GetOrAdd keeps one cached task per page, so repeated reads share one fetch and a failed
    /// fetch is dropped and started again on the next read.
    /// </summary>
    private async Task<IList<TData>> LoadPage(int index)
    {
        // Close over the page size to get proper index translation in the tasks to come.
        var taskProvider = (int pageIndex) =>
        {
            var tcs = new TaskCompletionSource<IList<TData>>();
            // We spawn the task on a task factory default thread to avoid freezes on the UI thread.
            _ = Task.Factory.StartNew(async () =>
            {
                try
                {
                    var result = await _provider.Fetch(pageIndex * _pageSize, _pageSize);
                    tcs.SetResult(result);
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            return new PageData {Content = tcs, LastAccessTime = DateTime.Now};
        };
        var data = _pages.GetOrAdd(index, taskProvider);
        if (data.Content.Task.IsFaulted && _pages.TryRemove(new KeyValuePair<int, PageData>(index, data)))
        {
            data = _pages.GetOrAdd(index, taskProvider);
        }
        data.LastAccessTime = DateTime.Now;
        return await data.Content.Task;
    }

    private void StartLoadingSurroundingPages(int itemIndex, int pageIndex, int count)
    {
        // Item in the first half preloads the previous page; the exact middle item preloads
        // neither neighbour.
        if (itemIndex < _pageSize / 2 && pageIndex > 0)
        {
            LoadPage(pageIndex - 1);   // First half of the page, load the previous page
        }

        // Example: count 100 and page size 20 give a last preload target of page 4; the division
        // drops a partial last page.
        if (itemIndex > _pageSize / 2 && pageIndex < count / _pageSize - 1)
        {
            LoadPage(pageIndex + 1);   // Second half of the page, load the next page
        }
    }

    private sealed class PageData
    {
        public TaskCompletionSource<IList<TData>>? Content;
        public DateTime LastAccessTime;
    }
}

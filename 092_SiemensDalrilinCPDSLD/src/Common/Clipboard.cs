/*
 * Keeps the items of the last copy or cut in a static in-process list, with three flags saying
 * whether copy, cut and paste currently apply. Copy and cut each rebuild the list, set the paste
 * flag to match their own result and reset the other flag. They then empty the WPF system
 * clipboard, but only when the new list holds items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal static class ClipBoard
{
    private static readonly List<object> m_ItemsToCutOrCopy = new();

    public static bool IsCopyItemsEnabled { get; set; } = false;

    public static bool IsCutItemsEnabled { get; set; } = false;

    public static bool IsPasteItemsEnabled { get; set; } = false;

    public static void CopyItemsToClipboard(object items)
    {
        // Copy and cut are exclusive: a copy always clears the cut flag, and a cut always clears
        // the copy flag.
        IsCopyItemsEnabled = CreateListOfItemsToCutOrCopy(items);
        IsPasteItemsEnabled = IsCopyItemsEnabled;
        IsCutItemsEnabled = false;
        ClearSystemClipboard();
    }

    public static void CutItemsToClipboard(object items)
    {
        IsCutItemsEnabled = CreateListOfItemsToCutOrCopy(items);
        IsPasteItemsEnabled = IsCutItemsEnabled;
        IsCopyItemsEnabled = false;
        ClearSystemClipboard();
    }

    public static IEnumerable<object> GetItemsToPaste()
    {
        return m_ItemsToCutOrCopy;
    }

    public static void ClearItemsToCutOrCopy()
    {
        m_ItemsToCutOrCopy.Clear();
        IsPasteItemsEnabled = false;
    }

    private static bool CreateListOfItemsToCutOrCopy(object itemsToAdd)
    {
        // Each copy or cut replaces the previous list rather than extending it, and paste stays
        // disabled until the new list is known to hold items.
        ClearItemsToCutOrCopy();

        // A value that is not an IList, including null, returns false and leaves the list empty.
        // An IList with zero items also returns false through Any.
        var items = itemsToAdd as IList;

        if (items == null)
        {
            return false;
        }

        foreach (var item in items)
        {
            m_ItemsToCutOrCopy.Add(item);
        }

        return m_ItemsToCutOrCopy.Any();
    }

    private static void ClearSystemClipboard()
    {
        if (IsPasteItemsEnabled)
        {
            Clipboard.Clear();
        }
    }
}

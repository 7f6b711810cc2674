/*
 * Holds folder and article priorities keyed by string, with a flag that tells whether they have
 * been filled.
 */
using System.Collections.Generic;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

internal class PriorityCache
{
    public bool Initialized { get; set; }
    public Dictionary<string, int> FolderPriorities { get; } = new();
    public Dictionary<string, int> ArticlePriorities { get; } = new();
}

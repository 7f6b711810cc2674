/*
 * Describes a drop in the project tree: the items dropped and where they go relative to the
 * target.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services.ProjectTree
{
    public enum DropPosition
    {
        Inside,
        Top,
        Left,
        Bottom,
        Right
    }

    public interface IDropData
    {
        DropPosition InsertPosition { get; }

        IEnumerable<object> Items { get; }
    }
}

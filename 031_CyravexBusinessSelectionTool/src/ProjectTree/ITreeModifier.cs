/*
 * Declares drag-and-drop hooks: CanMove checks data against an InsertPositions value, and OnMoved
 * receives the same data with a target Project.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.DragAndDrop;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface ITreeModifier
    {
        bool CanMove(IEnumerable<object> data, InsertPositions position);

        void OnMoved(IEnumerable<object> data, InsertPositions position, Project target);
    }
}

/*
 * Records a graph element's position in a hierarchy: its level, a level count and a link to the
 * parent entry, which is null when none is given. All values stay settable after construction.
 */
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Helpers
{
    public class TstTreeHierarchyEntity
    {
        public TstTreeHierarchyEntity(IGraphElement element, int level, int levelCount, TstTreeHierarchyEntity parentElement = null)
        {
            Element = element;
            Level = level;
            LevelCount = levelCount;
            ParentElement = parentElement;
        }

        public IGraphElement Element { get; set; }

        public int Level { get; set; }

        public int LevelCount { get; set; }

        public TstTreeHierarchyEntity ParentElement { get; set; }
    }
}

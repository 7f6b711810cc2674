/*
 * Immutable drop payload holding the position to insert at and the items. The items are copied
 * into a new list on construction, so later changes to the source sequence do not affect it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services.ProjectTree;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    internal class DropData : IDropData
    {
        #region Constructors and Destructors

        public DropData(IEnumerable<object> items, DropPosition insertPosition)
        {
            this.Items = items.ToList();
            this.InsertPosition = insertPosition;
        }

        #endregion

        #region Public Properties

        public DropPosition InsertPosition { get; }

        public IEnumerable<object> Items { get; }

        #endregion
    }
}

// Button that folds the views around a list to give the list room, which 183's motor list views place (the class was missing).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Common.UI.Frontend.Controls
{
    /// <summary>
    /// A click collapses the views handed to InitializeViews; ExpandViews opens them again (after a selection).
    /// </summary>
    public class ImproveViewSpaceButton : Button
    {
        private readonly List<IExpandableView> _views = new List<IExpandableView>();

        public void InitializeViews(IEnumerable<IExpandableView> views)
        {
            _views.Clear();
            _views.AddRange(views);
        }

        public void ExpandViews()
        {
            SetExpanded(true);
        }

        protected override void OnClick()
        {
            base.OnClick();
            SetExpanded(false);
        }

        private void SetExpanded(bool isExpanded)
        {
            foreach (var view in _views)
            {
                view.IsExpanded = isExpanded;
            }
        }
    }
}

/*
 * Holds the limit and description identifiers passed to the description popup; both are fixed at
 * construction and read-only afterwards.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.Limits.ViewModel
{
    class DescriptionViewModel : BasePopupViewModel
    {
        public DescriptionViewModel(string limitId, string descriptionId)
        {
            LimitId = limitId;
            DescriptionId = descriptionId;
        }

        public string DescriptionId { get; }
        public string LimitId { get; }
    }
}

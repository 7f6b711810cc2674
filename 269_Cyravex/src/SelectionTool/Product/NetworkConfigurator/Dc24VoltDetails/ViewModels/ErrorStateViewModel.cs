/*
 * Read-only view model that pairs a status value with a text identifier; both are set once in the
 * constructor and have no setters, so no change notification is raised.
 */
using Cyravex.Base.Services;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal class ErrorStateViewModel : ViewModelBase
    {
        public ErrorStateViewModel(string status, string textId)
        {
            Status = status;
            TextId = textId;
        }

        public string Status { get; }
        public string TextId { get; }
    }
}

/*
 * Opens the customer support popup. The injected text provider, customer support service and
 * solution graph are kept in fields. Each Execute builds a new CustomerSupportPopupViewModel from
 * them and passes it to the popup service with CustomerSupportPopupView. CanExecute is not
 * overridden here, so the base class decides availability.
 */
using Cyravex.ServiceLocation;
using Cyravex.Base.Prism.SelectionTool.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Popups.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowCustomerSupportCommand : ApplicationCommand
    {
        private readonly ICustomerSupportService _customerSupportService;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ISolutionGraph _solutionGraph;

        public ShowCustomerSupportCommand(
            ICustomerSupportService customerSupportService,
            IPopupService popupService,
            ITextProvider<string> textProvider,
            ISolutionGraph solutionGraph)
        {
            _customerSupportService = customerSupportService;
            _popupService = popupService;
            _textProvider = textProvider;
            _solutionGraph = solutionGraph;
        }

        public override void Execute(object parameter)
        {
            // A fresh view model is built on every run, so nothing carries over from a previous
            // opening.
            var vm = new CustomerSupportPopupViewModel(_textProvider, _customerSupportService, _solutionGraph);

            _popupService.Show<CustomerSupportPopupView>(vm);
        }
    }
}

/*
 * Backs the customer support popup. The header is formatted with the current solution's name.
 * Accepting sends the entered content through the support service and closes the popup only on
 * success, while cancelling closes it at once.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Popups.ViewModels
{
    public class CustomerSupportPopupViewModel : BasePopupViewModel
    {
        private const string SupportHeaderTextKey = "Support.Popup.Header";

        private readonly ICustomerSupportService _customerSupportService;

        private readonly ISolutionGraph _solutionGraph;

        private readonly ITextProvider<string> _textProvider;

        public CustomerSupportPopupViewModel(ITextProvider<string> textProvider, ICustomerSupportService customerSupportService, ISolutionGraph solutionGraph)
        {
            _textProvider = textProvider;
            _customerSupportService = customerSupportService;
            _solutionGraph = solutionGraph;

            ContentLength = 0;
        }

        /// <summary>
        /// Starts as true, so no failure shows before the first attempt; after each send it is
        /// updated and a property change is raised.
        /// </summary>
        public bool IsMailSendingSuccessful { get; private set; } = true;

        /// <summary>
        /// Computed on every read by formatting the text for SupportHeaderTextKey with the solution
        /// name as its only argument.
        /// </summary>
        public string Header => string.Format(_textProvider.GetText(SupportHeaderTextKey), _solutionGraph.GetSolution().Name);

        public string Content { get; set; }

        public int ContentLength { get; set; }

        /// <summary>
        /// Exposes the private 1500-character limit.
        /// </summary>
        public static int MaxContentNumberOfCharacters => MaxCharacterCount;

        private const int MaxCharacterCount = 1500;

        protected override bool OnAcceptCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// On failure the popup stays open and Content is kept, so accepting again resends the same
        /// text.
        /// </summary>
        protected override void OnAcceptCommandExecute()
        {
            var success = _customerSupportService.SendEmail(Content);
            IsMailSendingSuccessful = success;
            OnPropertyChanged(nameof(IsMailSendingSuccessful));
            if (success) ClosePopup(PopupCloseStates.OK);
        }

        protected override bool OnCancelCommandCanExecute()
        {
            return true;
        }

        protected override void OnCancelCommandExecute()
        {
            ClosePopup(PopupCloseStates.Cancel);
        }
    }
}

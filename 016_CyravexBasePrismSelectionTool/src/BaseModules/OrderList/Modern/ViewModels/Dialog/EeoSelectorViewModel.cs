/*
 * Runs a popup in which the user picks articles from the solution's EEO selector tree and an EEO
 * duration, then sends the picks as a CSV mail attachment. The constructor builds the tree from an
 * OrderListContentModel and refreshes every node's selection state. It subscribes to the root so
 * that selection changes re-evaluate Accept, and it preselects the first offered duration. Accept
 * is enabled only with a duration and at least one selected article. Executing it records
 * statistics for all selected nodes, writes the articles into a CSV stream and hands that stream
 * to a mail viewer command before the base accept handling runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.MailInfo;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    internal class EeoSelectorViewModel : BasePopupViewModel
    {
        /// <summary>
        /// These are text ids, not texts: the first two are resolved through the order list's
        /// LocaleText, the subject through the text provider, and the body id is passed on
        /// unresolved.
        /// </summary>
        private const string TextIdFurtherInfo = "OrderList.EEO.Popup.FurtherInformation";
        private const string TextIdFurtherInfoUrl = "OrderList.EEO.Popup.Url";
        private const string TextIdMailBody = "OrderList.EEO.MailBody";
        private const string TextIdMailSubject = "OrderList.EEO.MailSubject";

        private readonly OrderListExportManager _orderListExportManager;
        private readonly OrderListModernModel _orderListModel;
        private readonly ITextProvider<string> _textProvider;
        private EeoDurationViewModel? _selectedEeoDuration;
        /// <summary>
        /// Built once from the solution graph, this model supplies both the selector tree and the
        /// SolutionName used in the mail subject.
        /// </summary>
        private OrderListContentModel _content;
        private readonly IExtendedExchangeOptionStatisticService _eeoStatisticService;

        public EeoSelectorViewModel(
            OrderListModernModel orderListModel,
            OrderListExportManager orderListExportManager,
            IExtendedExchangeOptionStatisticService eeoStatisticService,
            IProductService productService)
        {
            _eeoStatisticService = eeoStatisticService;
            var identifierService = ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>();
            _content = new OrderListContentModel(orderListModel.SolutionGraph, orderListModel, identifierService, productService);
            var eeoSelectorRoot = _content.GetEeoSelectorRoot();
            _orderListExportManager = orderListExportManager;
            _orderListModel = orderListModel;
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            SelectorTreeViewModels = new List<SelectorItemViewModel>();
            var rootViewModel = new SelectorItemViewModel(eeoSelectorRoot, orderListModel);
            // The root is shown only when it has children; with an empty tree,
            // SelectorTreeViewModels stays empty and Accept can never become enabled.
            if (rootViewModel.HasChildren)
            {
                SelectorTreeViewModels.Add(rootViewModel);
            }

            // This must run after the root is added, because it both refreshes the states and
            // subscribes to the root's property changes.
            UpdateSelectionStatus();

            PossibleEeoDurations = new System.Collections.ObjectModel.ObservableCollection<EeoDurationViewModel>(
                orderListModel.GetPossibleEeoDurations().Select(d => new EeoDurationViewModel(d, orderListModel.LocaleText)));
            // The first duration is preselected; when none are offered the value stays null and
            // Accept stays disabled.
            SelectedEeoDuration = PossibleEeoDurations.FirstOrDefault();
        }

        private void UpdateSelectionStatus()
        {
            foreach (SelectorItemViewModel selectorTreeViewModel in SelectorTreeViewModels)
            {
                // Every item of the flattened tree is refreshed first, and then the root
                // recomputes its own state from them.
                foreach (var item in selectorTreeViewModel.GetAsFlatList())
                {
                    item.UpdateSelectionStatus();
                }

                selectorTreeViewModel.UpdateSelectionStatus();
                // Only the root's PropertyChanged is observed, and Item_PropertyChanged reacts
                // only to IsSelected.
                selectorTreeViewModel.PropertyChanged += Item_PropertyChanged;
            }
        }

        /// <summary>
        /// The URL text fills the first placeholder of the further-information template.
        /// </summary>
        public string FurtherInformationText => string.Format(
            _orderListModel.LocaleText.GetText(TextIdFurtherInfo),
            _orderListModel.LocaleText.GetText(TextIdFurtherInfoUrl));

        public System.Collections.ObjectModel.ObservableCollection<EeoDurationViewModel> PossibleEeoDurations { get; }

        public EeoDurationViewModel? SelectedEeoDuration
        {
            get => _selectedEeoDuration;
            set
            {
                // This is a reference comparison, so assigning the same view model again raises
                // nothing.
                if (value == _selectedEeoDuration)
                {
                    return;
                }

                _selectedEeoDuration = value;
                OnPropertyChanged(nameof(SelectedEeoDuration));
                (AcceptCommand as DelegateCommand<object>)?.RaiseCanExecuteChanged();
            }
        }

        public List<SelectorItemViewModel> SelectorTreeViewModels { get; }

        /// <summary>
        /// Selection changes can change whether accepting is allowed.
        /// </summary>
        private void Item_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectorItemViewModel.IsSelected))
            {
                ((DelegateCommand<object>)AcceptCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Accepting needs a selected duration and at least one selected article; selected
        /// non-article nodes alone are not enough, and an empty tree never allows it.
        /// </summary>
        protected override bool OnAcceptCommandCanExecute()
        {
            if (SelectedEeoDuration == null)
            {
                return false;
            }

            foreach (var rootItem in SelectorTreeViewModels)
            {
                foreach (var item in rootItem.GetAsFlatList())
                {
                    if (item.IsSelected == true && item.Item.IsArticle)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        protected override void OnAcceptCommandExecute()
        {
            // Only nodes whose IsSelected is exactly true are taken; partially selected (null)
            // nodes are left out.
            var selection = SelectorTreeViewModels
                .SelectMany(i => i.GetAsFlatList())
                .Where(item => item.IsSelected == true)
                .ToList();

            // Statistics receive the ids of every selected node, articles and non-articles alike,
            // before the export.
            _eeoStatisticService.TrackSelections(selection.Select(i => i.Item.Id).ToArray());

            // Only article nodes become CSV rows, in flattened tree order.
            var articles = selection.Where(i => i.Item.IsArticle).Select(i => i.Item.GetArticle()).ToList();
            // Accepting is only allowed while a duration is selected.
            Stream csvStream = _orderListExportManager.CreateEeoCsvStream(articles, SelectedEeoDuration!.Months);

            // The localized subject template receives the solution name as its first argument.
            var mailSubject = string.Format(_textProvider.GetText(TextIdMailSubject), _content.SolutionName);
            // The subject is already resolved text while the body is given as its text id, and the
            // first argument is an empty string.
            var sendMailInfo = new SendMailInfo(string.Empty, AttachmentTypes.CSV, mailSubject, TextIdMailBody);
            var sendMailCommand = new SendMailViewerCommand
            {
                MailContext = MailContexts.Eeo,
                AdditionalInformations = csvStream,
                SendMailInfo = sendMailInfo
            };
            // The mail command runs with no parameter, before the base accept handling.
            sendMailCommand.Execute(null);

            base.OnAcceptCommandExecute();
        }
    }
}

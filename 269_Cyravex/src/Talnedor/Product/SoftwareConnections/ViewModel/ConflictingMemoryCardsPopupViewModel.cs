/*
 * Backs a popup shown when a software device and its controller each name a memory card. It shows
 * the article text of both cards and lets the user pick which source wins. On accept it writes
 * that choice through a MemoryCardUpdater built once in the constructor. SelectedMemoryCardSource
 * starts at Software, so accepting without a change copies the software card to the controller.
 */
namespace Cyravex.Talnedor.Product.SoftwareConnections.ViewModel
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using Business.SelectionTool.Model;
    using Business.SelectionTool.Model.Extensions;
    using Business.SelectionTool.Services;
    using Microsoft.Practices.Prism.Mvvm;
    using SelectionTool.Product.SoftwareConnections.ViewModel;
    using Product.SiplusRic;
    using ViewModel.Master;
    using Windows.Prism.Popup;
    using Cyravex.Base.Prism.SelectionTool;
    using Text;

    public class ConflictingMemoryCardsPopupViewModel : BasePopupViewModel
    {
        private readonly IMemoryCardAccessor _memoryCardAccessor;
        private readonly IProductService _productService;
        private readonly IMemoryCardUpdater _memoryCardUpdater;
        private readonly CultureInfo _currentCulture;

        #region TextIds
        protected const string PopupDescription = "SiplusRic.Popup.Connections.Description";
        protected const string PopupContent = "SiplusRic.Popup.Connections.Details";
        protected const string RecommendedText = "SiplusRic.Popup.Connections.Recommended";
        protected const string SelectCardText = "SiplusRic.Popup.Connections.SelectCard";
        #endregion TextIds

        public ConflictingMemoryCardsPopupViewModel(IMemoryCardAccessor memoryCardAccessor, IProductService productService, ISolutionGraph graph, CultureInfo currentCulture) 
        {
            _memoryCardAccessor = memoryCardAccessor;
            _productService = productService;
            // The updater is created here once, with the software device and controller the
            // accessor returns at this point, and every accept goes through it.
            _memoryCardUpdater = new MemoryCardUpdater(_memoryCardAccessor.GetSoftwareDevice(), _memoryCardAccessor.GetController(), graph, _productService);
            _currentCulture = currentCulture;
           
            // Defaults the choice to the software card, so an unchanged popup hands the software
            // side's card to the controller on accept.
            SelectedMemoryCardSource = MemoryCardSource.Software;
        }

        public string HeaderTextId => PopupDescription;

        public string ContentTextId => PopupContent;

        public string RecommendTextId => RecommendedText;

        public string SelectCardTextId => SelectCardText;
        
        public string? MemoryCardFromSoftware => GetArticleText(_memoryCardAccessor.GetSoftwareMemoryCardMlfb());

        public string? MemoryCardFromController => GetArticleText(_memoryCardAccessor.GetControllerMemoryCardMlfb());

        /// <summary>
        /// A null part number gives an empty string rather than null, so the bound text shows
        /// blank. Otherwise the product service looks up the text in the culture passed to the
        /// constructor.
        /// </summary>
        private string? GetArticleText(string? mlfb)
        {
            if (mlfb is not null)
            {
               return _productService.GetArticleText(mlfb, _currentCulture);
            }

            return string.Empty;
        }
        
        protected override void OnAcceptCommandExecute()
        {
            // Only the Software choice pushes the software card's part number to the controller.
            // Choosing the controller source leaves the controller card as it is.
            if (SelectedMemoryCardSource == MemoryCardSource.Software)
            {
                _memoryCardUpdater.UpdateControllerMemoryCard(_memoryCardAccessor.GetSoftwareMemoryCardMlfb());

            }

            // The software card is updated whatever the selection, after any controller update,
            // and before the popup closes: the software device keeps no card of its own (null), as
            // SiplusRicPersistence does after handing a card to the controller.
            _memoryCardUpdater.UpdateSoftwareMemoryCard(null);
            
            base.OnAcceptCommandExecute();
  
        }

        private MemoryCardSource _selectedMemoryCardSource;

        public MemoryCardSource SelectedMemoryCardSource
        {
            get => _selectedMemoryCardSource;
            set
            {
                // Equal assignments return early, so bindings get no redundant PropertyChanged.
                if (_selectedMemoryCardSource == value)
                {
                    return;
                }

                _selectedMemoryCardSource = value;
                
                RaisePropertyChanged();
            }
        }

      
    }
}

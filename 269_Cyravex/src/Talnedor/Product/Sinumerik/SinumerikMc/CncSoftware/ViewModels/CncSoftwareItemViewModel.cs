/*
 * Wraps one CncSoftwareItem for display in a software list. Count and IsSelected read straight
 * from the wrapped item. Their setters write back to it and then call TransactionCompleted on the
 * update handler with the item's model, so each real change is reported as one transaction. The
 * upper limit Max and the article text are fixed at construction, while the icon is rebuilt on
 * every read. ShowInfoCommand opens the article popup for the item's Mlfb through the dialog and
 * popup services.
 */
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.CncSoftware.ViewModels
{
    internal class CncSoftwareItemViewModel : ViewModelBase
    {
        private readonly CncSoftwareItem _software;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public CncSoftwareItemViewModel(IUpdateHandler updateHandler, CncSoftwareItem software, int maxSoftware, IDialogService dialogService, IPopupService popupService, ILocalizationService localizationService)
        {
            _updateHandler = updateHandler;
            _software = software;
            Max = maxSoftware;
            _dialogService = dialogService;
            _popupService = popupService;

            ShowInfoCommand = new DelegateCommand(ShowArticleDetails);
            
            Text = localizationService.GetArticleText(_software.Mlfb);
        }

        public int Count
        {
            get => _software.Count;
            set
            {
                // An equal value returns before the item is touched, so writing the same count
                // again raises no transaction; for example, setting 3 while Count is already 3
                // does nothing.
                if (Count == value)
                {
                    return;
                }

                _software.Count = value;
                _updateHandler.TransactionCompleted(_software.Model);
            }
        }

        public IconResource Icon
        {
            get
            {
                // A new ArticleImage is created on each read. When it has no image source for this
                // Mlfb, the application resource "Software_Black" is used as an SVG icon instead.
                var bitmapSource = new ArticleImage(Mlfb).Source;
                
                if(bitmapSource == null)
                    return new SvgIconResource
                    {
                        SvgIconSource = Application.Current.FindResource("Software_Black")
                    };
                return new BitmapIconResource
                {
                    BitmapIconSource = bitmapSource
                };
            }
        }

        public bool IsSelected
        {
            get => _software.IsSelected;
            set
            {
                // Same guard as Count: only a changed selection is written to the item and
                // reported.
                if (IsSelected == value)
                {
                    return;
                }

                _software.IsSelected = value;
                _updateHandler.TransactionCompleted(_software.Model);
            }
        }

        public int Max { get; }

        public string Mlfb => _software.Mlfb;

        public ICommand ShowInfoCommand { get; }

        public ArticleText Text { get; }

        private void ShowArticleDetails()
        {
            InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService,_popupService);
        }
    }
}

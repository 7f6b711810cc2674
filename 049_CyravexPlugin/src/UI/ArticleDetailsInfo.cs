/*
 * Presents one orderable article, or one drive train, as a bindable set of order number, text,
 * description, image, price and context-menu commands. Instances come from ForDriveTrain or
 * ForMlfb, which fill the properties in a fixed order after the protected constructor resolves the
 * services. Text changes and mall connection changes both lead to Refresh. Refresh rebuilds the
 * values from the drive train when a network id was stored, and otherwise from the current order
 * number. Prices arrive asynchronously and are written back through the UI dispatcher when one
 * exists.
 */
using System;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Graph;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows;
using JetBrains.Annotations;

namespace Cyravex.Plugin.UI
{
    public class ArticleDetailsInfo : NotificationObject
    {
        private readonly IGraphicPresenterService _graphicPresenterService;
        private readonly IProductService _productService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly IDriveTrainService _driveTrainService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IControlServices _controlServices;
        /// <summary>
        /// Set only by ForDriveTrain; when it is non-empty, Refresh takes the drive-train branch
        /// instead of the order-number branch.
        /// </summary>
        private string _driveTrainNetworkId;

        private string _price;
        private string _mlfb;
        private string _text;
        private int _count;
        private string _description;
        private object _image;
        private object _imageSource;
        private ContextMenuActions _actions;
        private ICommand _showMallCommand;
        private ICommand _showCertificateCommand;
        private ICommand _showInformationCommand;
        private string _showMallLabel;
        private string _showCertificateLabel;
        private string _showInformationLabel;

        public string Mlfb
        {
            get { return _mlfb; }
            set
            {
                _mlfb = value;
                OnPropertyChanged("Mlfb");
            }
        }

        public string Price
        {
            get { return _price; }
            set
            {
                _price = value;
                OnPropertyChanged("Price");
            }
        }

        public int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                OnPropertyChanged("Count");
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public object Image
        {
            get { return _image; }
            private set
            {
                _image = value;
                OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// When this is set before SetImage runs, it takes precedence over the order-number
        /// thumbnail and is shown in the "Direct" mode.
        /// </summary>
        public object ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Flags read by SetActions; each set flag yields one command, and the commands for unset
        /// flags are null.
        /// </summary>
        public ContextMenuActions Actions
        {
            get { return _actions; }
            private set
            {
                _actions = value;
                OnPropertyChanged("Actions");
            }
        }

        public ICommand ShowMallCommand
        {
            get { return _showMallCommand; }
            private set
            {
                _showMallCommand = value;
                OnPropertyChanged("ShowMallCommand");
            }
        }

        public ICommand ShowCertificateCommand
        {
            get { return _showCertificateCommand; }
            private set
            {
                _showCertificateCommand = value;
                OnPropertyChanged("ShowCertificateCommand");
            }
        }

        public ICommand ShowInformationCommand
        {
            get { return _showInformationCommand; }
            private set
            {
                _showInformationCommand = value;
                OnPropertyChanged("ShowInformationCommand");
            }
        }

        public string ShowMallLabel
        {
            get
            {
                return _showMallLabel;
            }

            private set
            {
                _showMallLabel = value;
                OnPropertyChanged("ShowMallLabel");
            }
        }

        public string ShowCertificateLabel
        {
            get
            {
                return _showCertificateLabel;
            }

            private set
            {
                _showCertificateLabel = value;
                OnPropertyChanged("ShowCertificateLabel");
            }
        }

        public string ShowInformationLabel
        {
            get
            {
                return _showInformationLabel;
            }

            private set
            {
                _showInformationLabel = value;
                OnPropertyChanged("ShowInformationLabel");
            }
        }

        /// <summary>
        /// Protected, so outside code obtains instances through ForDriveTrain or ForMlfb, or
        /// through a subclass.
        /// </summary>
        protected ArticleDetailsInfo()
        {
            _graphicPresenterService = ServiceLocator.Current.GetInstance<IGraphicPresenterService>();
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            _controlServices = ServiceLocator.Current.GetInstance<IControlServices>();
            _commercialService= ServiceLocator.Current.GetInstance<ICommercialService>();
            _driveTrainService = ServiceLocator.Current.GetInstance<IDriveTrainService>();
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

            // Subscriptions hold only a weak reference to this object, so the services do not keep
            // it alive.
            var weakSelf = new WeakReference<ArticleDetailsInfo>(this);
            if (_textProvider != null)
            {
                // The handler passes on the new culture; once this object has been collected,
                // TryGetTarget fails and the event is ignored.
                _textProvider.TextChanged += c =>
                {
                    ArticleDetailsInfo target;
                    if (weakSelf.TryGetTarget(out target))
                    {
                        target.OnCultureChanged(c);
                    }
                };
            }

            if (_commercialService != null)
            {
                _commercialService.MallConnectionChanged += () =>
                {
                    ArticleDetailsInfo target;
                    if (weakSelf.TryGetTarget(out target))
                    {
                        target.OnMallConnectionChanged();
                    }
                };
            }
        }

        /// <summary>
        /// Loads the drive train from the solution graph by network id and reads its order number
        /// from the context container. It derives the text from the product and drive-train
        /// services and prices the order number of the drive train's generated order code. Actions
        /// is set to None before SetActions, so all three commands end up null and only the labels
        /// are filled.
        /// </summary>
        public static ArticleDetailsInfo ForDriveTrain(string driveTrainNetworkId, ContextMenuActions actions = ContextMenuActions.Mall)
        {
            var driveTrainService = ServiceLocator.Current.GetInstance<IDriveTrainService>();

            var result = new ArticleDetailsInfo
            {
                _driveTrainNetworkId = driveTrainNetworkId
            };  
            var driveTrain = result._driveTrainService.GetDriveTrain(driveTrainNetworkId, result._solutionGraph);
            result.Mlfb = result._driveTrainService.GetContextContainerValue(driveTrain, DriveTrainContextContainerKey.Mlfb);
            result.Text = driveTrain.GetDriveTrainText(result._productService,driveTrainService,result._textProvider);
            result.Description = "";
            // Uses the fixed drive-train thumbnail rather than one looked up by order number.
            result.SetImage(true);
            result.Actions = ContextMenuActions.None;
            result.SetPrice(result._driveTrainService.CreateDriveTrainMlfb(driveTrain).OrderNumber);
            result.SetActions();

            return result;
        }

        /// <summary>
        /// Builds details for a single order number; for example ForMlfb(x, 3) prices three units
        /// of x and, with no text given, looks the text up in the current culture. A null or empty
        /// mlfb skips the text lookup, leaves Image unset unless ImageSource is given, and leaves
        /// Price unset.
        /// </summary>
        public static ArticleDetailsInfo ForMlfb(string mlfb, int count = 1, ContextMenuActions actions = ContextMenuActions.Mall, string text = null, string description = null)
        {
            var result = new ArticleDetailsInfo
            {
                Mlfb = mlfb,
                Count = count,
                Text = text
            };
            if (string.IsNullOrEmpty(result.Text) && !String.IsNullOrEmpty(result.Mlfb))
            {
                 result.Text = result._productService.GetArticleText(result.Mlfb, result._textProvider.CurrentCulture);
            }
            result.Description = description;
            result.SetImage(false);
            result.Actions = actions;
            // Reads Count, so the quantity passed in is already part of the price request.
            result.SetPrice(mlfb);
            result.SetActions();
            return result;
        }

        private void OnCultureChanged(CultureInfo obj)
        {
            Refresh();
        }

        private void OnMallConnectionChanged()
        {
            Refresh();
        }

        /// <summary>
        /// Recomputes the displayed values after a language or mall connection change. In the
        /// order-number branch, Text is looked up again only when it is empty, so a text passed to
        /// ForMlfb or loaded earlier is kept; Count is left as is.
        /// </summary>
        private void Refresh()
        {
            if (!String.IsNullOrEmpty(_driveTrainNetworkId))
            {
                var driveTrain = _driveTrainService.GetDriveTrain(_driveTrainNetworkId, _solutionGraph);

                SetImage(true);
                Mlfb = _driveTrainService.GetContextContainerValue(driveTrain, DriveTrainContextContainerKey.Mlfb);
                Text =  driveTrain.GetDriveTrainText(_productService,_driveTrainService, _textProvider);
                Description = "";
                SetPrice(_driveTrainService.CreateDriveTrainMlfb(driveTrain).OrderNumber);
            }
            else
            {
                SetImage(false);
                if (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Mlfb))
                {
                    Text = _productService?.GetArticleText(Mlfb, _textProvider.CurrentCulture);
                }
                SetPrice(Mlfb);
            }

            // Runs in both branches, so the labels follow the new language and the commands are
            // rebuilt.
            SetActions();
        }

        /// <summary>
        /// Chooses the presenter. Drive trains use one fixed thumbnail; otherwise an explicit
        /// ImageSource wins in "Direct" mode, then a thumbnail for the order number. With neither,
        /// Image keeps its previous value.
        /// </summary>
        private void SetImage(bool drivetrain)
        {
            if(drivetrain)
            {
                Image = _graphicPresenterService.GetGraphicPresenter("TST_0000036", "Thumbnail");
                return;
            }

            if (ImageSource != null)
            {
                Image = _graphicPresenterService.GetGraphicPresenter(ImageSource, "Direct");
            }
            else if(!String.IsNullOrEmpty(Mlfb))
            {
                Image = _graphicPresenterService.GetGraphicPresenter(Mlfb, "Thumbnail");
            }
        }

        /// <summary>
        /// Requests the display price for the order number and the current Count without waiting;
        /// an empty number leaves Price as it was. The continuation may run off the UI thread, so
        /// it writes Price through the dispatcher when NeedsDispatch says so, which raises the
        /// change notification on the dispatcher's thread.
        /// </summary>
        private void SetPrice(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }

            var priceTask = _controlServices.GetPriceForDisplayAsync(mlfb, Count);
            priceTask.ContinueWith((task) =>
            {
                var priceText = task.Result;
                if (NeedsDispatch())
                {
                    Application.Current.Dispatcher?.Invoke(() => Price = priceText);
                }
                else
                {
                    Price = priceText;
                }
            });
        }

        /// <summary>
        /// True only when an application dispatcher exists and the caller is not on its thread;
        /// without an application, Price is set directly.
        /// </summary>
        private bool NeedsDispatch() =>  Application.Current?.Dispatcher != null && !Application.Current.Dispatcher.CheckAccess(); 

        /// <summary>
        /// Labels are read again from the text provider on each call, and each command is created
        /// only when its flag is set in Actions. For example Mall | Information yields the mall and
        /// information commands and a null certificate command. The lambdas read Mlfb when run, so
        /// they use the order number current at click time.
        /// </summary>
        private void SetActions()
        {
            ShowMallLabel = _textProvider.GetText("ArticleDetails.ShowProperties");
            ShowCertificateLabel = _textProvider.GetText("ArticleDetails.ShowCertificates");
            ShowInformationLabel = _textProvider.GetText("ArticleDetails.ShowInformation");
            if (Actions.HasFlag(ContextMenuActions.Mall))
            {
                ShowMallCommand = new DelegateCommand(() => _controlServices.OpenSiosLink(Mlfb));
            }
            else
            {
                ShowMallCommand = null;
            }

            if (Actions.HasFlag(ContextMenuActions.Certificates))
            {
                ShowCertificateCommand = new DelegateCommand(() => _controlServices.OpenCertificateLink(Mlfb));
            }
            else
            {
                ShowCertificateCommand = null;
            }

            if (Actions.HasFlag(ContextMenuActions.Information))
            {
                ShowInformationCommand = new DelegateCommand(() => _controlServices.OpenArticlePopup(Mlfb, ArticleDetailsFooterButton.None));
            }
            else
            {
                ShowInformationCommand = null;
            }
        }
    }
}

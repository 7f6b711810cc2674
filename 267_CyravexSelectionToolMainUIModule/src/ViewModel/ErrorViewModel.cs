/*
 * View model for the feedback screen. The constructor resolves the messenger, editions service,
 * locale component and text component from the service locator, and Init bundles them into
 * FeedbackMetaInfos, from which FeedbackPresenterFactory builds the ContentPresenter. The close
 * command only sets CloseSignal, whose change notification lets a bound view react and close.
 * Reset drops the presenter before the base reset runs.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.MainUIModule.ViewModel
{
    public class ErrorViewModel : ViewModelBase
    {
        #region Fields

        private bool _closeSignal;
        private readonly IEditionsService _editionsService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly Base.Text.ITextAppComponent _textAppComponent;

        #endregion Fields

        public ErrorViewModel()
        {
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            _editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _textAppComponent = ServiceLocator.Current.GetInstance<Base.Text.ITextAppComponent>();

            OnButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);

            // Init has to run after the four services are resolved because it reads them.
            Init();
        }

        #region Properties

        /// <summary>
        /// Provides a DelegateCommand on OnButtonCloseClick.
        /// </summary>
        public DelegateCommand OnButtonCloseCommand { get; }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value does not change.
        /// </summary>
        public bool CloseSignal
        {
            get => _closeSignal;
            set
            {
                _closeSignal = value;
                RaisePropertyChanged(nameof(CloseSignal));
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Init()
        {
            FeedbackMetaInfos metaInfos = new FeedbackMetaInfos
            {
                Messenger = _messenger,
                EditionService = _editionsService,
                LocaleAppComponent = _localeAppComponent,
                TextProvider = _textAppComponent
            };
            // ContentPresenter is a plain auto-property, so neither this nor any later assignment
            // raises a change notification.
            ContentPresenter = FeedbackPresenterFactory.GetPresenter(metaInfos);
        }

        private void OnButtonCloseCommandExecute()
        {
            CloseSignal = true;
        }

        public override void Reset()
        {
            // Init is private and only the constructor calls it, so once cleared here the
            // presenter is not rebuilt by this class.
            ContentPresenter = null;
            base.Reset();
        }

        #endregion Methods

        #region Attributes

        public const string ApplikationModuleName = "Feedback";

        public IFeedbackPresenter ContentPresenter { get; set; }

        #endregion
    }
}

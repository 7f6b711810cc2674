/*
 * Feedback view model for the Egh edition that resolves its messenger, edition, locale and text
 * services from ServiceLocator.Current instead of taking them as arguments. The constructor
 * bundles these services into FeedbackMetaInfos and asks FeedbackPresenterFactory for the
 * presenter exposed as ContentPresenter. Reset drops that presenter before the base reset runs.
 */
namespace Cyravex.SelectionTool.Program.Modules.Feedback.ViewModel
{
    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects;
    using Cyravex.Base.Text;
    using Cyravex.Base.Windows.Prism;
    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.Messaging;
    using Cyravex.ServiceLocation;
    using Cyravex.Text;
    using Cyravex.Windows.Prism;

    /// <summary>
    /// Modulebezogenes ViewModel
    /// </summary>
    public class EghFeedbackViewModel : DialogViewModelBase
    {
        #region Attributes

        private readonly IEditionsService _editionsService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly ITextAppComponent _textAppComponent;

        #endregion

        #region Consts

        /// <summary>
        /// Module, auf welchches sich dieses ViewModel beziehet
        /// </summary>
        public const string ApplikationModuleName = "Feedback";

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public EghFeedbackViewModel()
            : base(ApplikationModuleName)
        {
            // ServiceLocator.Current must be configured before construction, since all four
            // services are resolved here.
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            _editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();

            // Init reads all four fields, so it runs last.
            Init();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null after Reset; nothing in this class builds it again.
        /// </summary>
        public IFeedbackPresenter ContentPresenter { get; set; }
        #endregion

        #region Methods
        private void Init()
        {
            var feedbackMetaInfos = new FeedbackMetaInfos
            {
                Messenger = _messenger,
                EditionService = _editionsService,
                LocaleAppComponent = _localeAppComponent,
                TextProvider = _textAppComponent,
            };
            // The factory decides from the meta infos which presenter comes back.
            ContentPresenter = FeedbackPresenterFactory.GetPresenter(feedbackMetaInfos);
        }
        #endregion

        #region overrides DialogViewModelBase

        public override void Reset()
        {
            ContentPresenter = null;
            base.Reset();
        }

        #endregion
    }
}

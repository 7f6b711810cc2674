/*
 * Feedback view model for editions other than Egh, receiving its messenger, edition, locale and
 * text services through the constructor. These services are packed into FeedbackMetaInfos, and
 * FeedbackPresenterFactory supplies from them the presenter exposed as ContentPresenter for the
 * dialog. Reset clears the presenter and then resets the base state.
 */
namespace Cyravex.SelectionTool.Program.Modules.Feedback.ViewModel
{
    #region Using

    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects;
    using Cyravex.Base.Text;
    using Cyravex.Base.Windows.Prism;
    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.Messaging;
    using Cyravex.Text;
    using Cyravex.Windows.Prism;

    #endregion

    /// <summary>
    /// Modulebezogenes ViewModel
    /// </summary>
    public class FeedbackViewModel : DialogViewModelBase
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
        public FeedbackViewModel(
            IMessenger messenger,
            IEditionsService editionsService,
            ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent
            )
            : base(ApplikationModuleName)
        {
            // The fields are assigned before Init, which reads all four of them.
            _messenger = messenger;
            _editionsService = editionsService;
            _localeAppComponent = localeAppComponent;
            _textAppComponent = textAppComponent;

            Init();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set once by Init during construction and cleared by Reset; nothing here builds it again.
        /// </summary>
        public IFeedbackPresenter ContentPresenter { get; set; }
        #endregion

        #region Methods
        private void Init()
        {
            // Same bundle and factory call as in the Egh view model; only the source of the
            // services differs.
            var feedbackMetaInfos = new FeedbackMetaInfos
            {
                Messenger = _messenger,
                EditionService = _editionsService,
                LocaleAppComponent = _localeAppComponent,
                TextProvider = _textAppComponent,
            };
            ContentPresenter = FeedbackPresenterFactory.GetPresenter(feedbackMetaInfos);
        }
        #endregion

        #region overrides DialogViewModelBase

        public override void Reset()
        {
            // The presenter is cleared before base.Reset runs.
            ContentPresenter = null;
            base.Reset();
        }

        #endregion
    }
}

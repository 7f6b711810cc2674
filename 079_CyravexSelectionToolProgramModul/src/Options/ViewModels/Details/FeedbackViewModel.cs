/*
 * Feedback tab that gets its content presenter from FeedbackPresenterFactory, passing the editions
 * service and messenger from the service locator plus the locale component and text provider
 * inherited from the base class. Refresh forwards to the presenter after the base refresh, and
 * Reset drops it.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details
{
    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.ServiceLocation;
    using Base.Prism.SelectionTool.BaseModules.Feedback;
    using Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects;
      using Messaging;

    internal class FeedbackViewModel : OptionsTabItemViewModel
    {
        private readonly IEditionsService _editionsService;
        private readonly IMessenger _messenger;

        public FeedbackViewModel(string header)
            : base(header)
        {
            _editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            Init();
        }

        public IFeedbackPresenter ContentPresenter { get; set; }

        /// <summary>
        /// Initialize presenter
        /// </summary>
        private void Init()
        {
            // LocaleAppComponent and TextProvider are base-class members and must be ready before
            // the constructor reaches this point.
            var feedbackMetaInfos = new FeedbackMetaInfos { Messenger = _messenger, EditionService = _editionsService, LocaleAppComponent = LocaleAppComponent, TextProvider = TextProvider};

            ContentPresenter = FeedbackPresenterFactory.GetPresenter(feedbackMetaInfos);
        }

        public override void Refresh()
        {
            base.Refresh();
            // The presenter is created only in the constructor, so after Reset this call is
            // skipped.
            ContentPresenter?.Refresh();
        }

        public override void Reset()
        {
            // The presenter is dropped before the base reset runs.
            ContentPresenter = null;
            base.Reset();
        }
    }
}

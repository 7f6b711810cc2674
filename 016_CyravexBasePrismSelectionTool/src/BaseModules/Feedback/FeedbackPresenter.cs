// IFeedbackPresenter, FeedbackPresenterFactory, FeedbackPresenter: the content of the feedback dialog and options tab
// (missing from the first commit): the edition's feedback text and feedback pages in the current language, opened
// through OpenUrlCommand.
using Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback
{
    public interface IFeedbackPresenter
    {
        string FeedbackText { get; }
        IList<string> FeedbackUrls { get; }
        OpenUrlCommand OpenUrlCommand { get; }
        void Refresh();
    }

    public static class FeedbackPresenterFactory
    {
        /// <summary>
        /// The presenter reads the edition's feedback text and pages; it is refreshed once here so that a new dialog
        /// shows them at once.
        /// </summary>
        public static IFeedbackPresenter GetPresenter(FeedbackMetaInfos metaInfos)
        {
            var presenter = new FeedbackPresenter(metaInfos);
            presenter.Refresh();
            return presenter;
        }
    }

    public class FeedbackPresenter : ViewModelBase, IFeedbackPresenter
    {
        private readonly FeedbackMetaInfos _metaInfos;

        public FeedbackPresenter(FeedbackMetaInfos metaInfos)
        {
            _metaInfos = metaInfos;
        }

        public string FeedbackText { get; private set; }

        public IList<string> FeedbackUrls { get; private set; } = new List<string>();

        public OpenUrlCommand OpenUrlCommand { get; } = new OpenUrlCommand();

        public override void Refresh()
        {
            base.Refresh();
            var editions = _metaInfos?.EditionService;
            FeedbackText = editions?.GetLocalizedFeedbackText();
            FeedbackUrls = editions?.FeedbackUrls?.ToList() ?? new List<string>();
            RaisePropertyChanged(nameof(FeedbackText));
            RaisePropertyChanged(nameof(FeedbackUrls));
        }
    }
}

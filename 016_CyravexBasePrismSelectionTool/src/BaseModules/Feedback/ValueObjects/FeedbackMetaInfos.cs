// FeedbackMetaInfos: what the feedback presenter is built from (missing from the first commit; 079's feedback view
// models and 267's ErrorViewModel fill it and hand it to FeedbackPresenterFactory).
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Messaging;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Feedback.ValueObjects
{
    public class FeedbackMetaInfos
    {
        public IMessenger Messenger { get; set; }
        public IEditionsService EditionService { get; set; }
        public ILocaleAppComponent LocaleAppComponent { get; set; }
        public ITextProvider<string> TextProvider { get; set; }
    }
}

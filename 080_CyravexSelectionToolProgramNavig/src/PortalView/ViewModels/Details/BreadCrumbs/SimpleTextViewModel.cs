/*
 * Breadcrumb showing one fixed text id. The text is looked up through the provider on every read
 * of LocalizedText, so a culture change needs only a property-changed notification.
 */
using Cyravex.Base.Locale;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details.BreadCrumbs
{
    public class SimpleTextViewModel : BreadCrumbBaseViewModel
    {
        private readonly string _textId;
        private readonly ITextProvider<string> _textProvider;

        public SimpleTextViewModel(string textId, ITextProvider<string> textProvider)
        {
            _textId = textId;
            _textProvider = textProvider;
        }

        public string LocalizedText => _textProvider.GetText(_textId);

        /// <summary>
        /// Nothing is cached, so this notification alone brings up the new culture's text.
        /// </summary>
        internal protected override void OnCultureChanged() => RaisePropertyChanged(nameof(LocalizedText));

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(LocalizedText));
        }
    }
}

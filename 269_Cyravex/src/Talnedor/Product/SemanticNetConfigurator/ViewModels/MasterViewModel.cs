/*
 * Master view model for SemanticNetConfigurator whose only state is a disclaimer text. The
 * constructor fetches a localized template by key, inserts a hyperlink built for one catalog node,
 * and stores the result in DisclaimerContent, whose setter notifies bindings.
 */
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;

namespace Cyravex.Talnedor.Product.SemanticNetConfigurator.ViewModels
{
    /// <summary>
    ///     Contains viewmodels for 'SemanticNetConfigurator'.
    /// </summary>
    public class MasterViewModel : ModuleViewModelBase
    {
        /// <summary>
        ///     Refers to the application module.
        /// </summary>
        public const string ApplicationModuleName = "SemanticNetConfigurator";
        private readonly ITextAppComponent _textAppComponent;
        private readonly HyperlinkBuilder _hyperLinkBuilder;
        private string _disclaimerContent;

        public MasterViewModel(ITextAppComponent textAppComponent, HyperlinkBuilder hyperLinkBuilder) : base(ApplicationModuleName)
        {
            _textAppComponent = textAppComponent;
            _hyperLinkBuilder = hyperLinkBuilder;
            var text = _textAppComponent.GetText("SemanticNetConfigurator.Disclaimer.Content");
            // The template's {0} receives the hyperlink; string.Format throws if the fetched text
            // is null or refers to a higher index such as {1}.
            DisclaimerContent = string.Format(text, _hyperLinkBuilder.BuildNodeHyperlink("3SE5"));
        }

        public string DisclaimerContent
        {
            get => _disclaimerContent;
            set
            {
                _disclaimerContent = value;
                // Raises the notification on every set, even when the value is unchanged.
                RaisePropertyChanged(nameof(DisclaimerContent));
            }
        }
    }
}

/*
 * Always enabled. Execute opens the FAQ page through ApplicationCommandHelper.StartUrl.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowFaqsCommand : ApplicationCommand
    {
        private const string GermanFaqUrl = "http://selection-tool.example/de/tab.aspx?tabcardname=faqs";
        private const string EnglishFaqUrl = "http://selection-tool.example/en/tab.aspx?tabcardname=faqs";

        public override bool CanExecute(object parameter) { return true; }

        /// <summary>
        /// Only the two-letter code "de" picks the German page; every other language, for example
        /// "fr", gets the English one.
        /// </summary>
        private string ChooseCultureBasedUrl() =>
            LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ?
            GermanFaqUrl :
            EnglishFaqUrl;

        public override void Execute(object parameter)
        {
            ApplicationCommandHelper.StartUrl(ChooseCultureBasedUrl());
        }
    }
}

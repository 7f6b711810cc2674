/*
 * Always enabled. Execute opens the help start page through ApplicationCommandHelper.StartUrl.
 */
using Cyravex;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowHelpCommand : ApplicationCommand
    {
        private const string GermanStartUrl = "http://selection-tool.example/de/tab.aspx";
        private const string EnglishStartUrl = "http://selection-tool.example/en/tab.aspx";

        public override bool CanExecute(object parameter) { return true; }

        /// <summary>
        /// Only the two-letter code "de" picks the German page; any other language gets the English
        /// one.
        /// </summary>
        private string ChooseCultureBasedUrl() =>
            LocaleAppComponent.CurrentCulture.TwoLetterISOLanguageName == "de" ?
            GermanStartUrl :
            EnglishStartUrl;

        public override void Execute(object parameter)
        {
            ApplicationCommandHelper.StartUrl(ChooseCultureBasedUrl());
        }
    }
}

/*
 * Pairs a text id with its translation, looked up once through the translator factory in the
 * constructor; Text does not change afterwards.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class TextViewModel : ViewModelBase
    {
        public TextViewModel(ITranslatorFactory translator, string id)
        {
            Id = id;
            Text = translator.ForText(id).Text;
        }

        public string Id { get; }
        public string Text { get; }
    }
}

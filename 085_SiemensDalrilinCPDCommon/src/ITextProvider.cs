/*
 * Supplies the current culture, texts by id with string parameters, Tst texts, and article names
 * and descriptions looked up by article number.
 */
using System.Globalization;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ITextProvider
    {
        CultureInfo GetCurrentCulture();
        string GetText(string textId, params string[] parameter);
        string GetTstText(string id);
        string GetArticleName(string mlfb);
        string GetArticleDescription(string mlfb);
    }
}

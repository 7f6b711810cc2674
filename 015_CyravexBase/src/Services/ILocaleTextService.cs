/*
 * Looks up a text by id and culture; editions filtering defaults to Use.
 */
using System.Globalization;
using Cyravex.Business;

namespace Cyravex.Base.Services
{
    public interface ILocaleTextService
    {
        string GetText(string textId, CultureInfo cultureInfo, EditionsFilterMode editionsFilterMode = EditionsFilterMode.Use);
    }
}

/*
 * Resolves the application database service once at construction. It answers each text id by
 * passing the id and the culture straight to that service, with no fallback of its own.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

using System.Globalization;

public class ApplicationTextAdapter : IApplicationTextAdapter
{
    private readonly IApplicationDatabaseService _databaseService;

    public ApplicationTextAdapter(IResolver resolver)
    {
        _databaseService = resolver.Resolve<IApplicationDatabaseService>();
    }

    public string Translate(string textId, CultureInfo culture)
    {
        return _databaseService.GetApplicationText(textId, culture);
    }
}

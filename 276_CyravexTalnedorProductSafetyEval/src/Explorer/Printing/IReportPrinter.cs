/*
 * Asynchronously prints a report and returns an IPrintResult. It takes three role name strings,
 * the items to export, the model Root and an ILocalization.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;

public interface IReportPrinter
{
    Task<IPrintResult> PrintAsync(string creator, string tester, string manager,
        IEnumerable<object> exportItems, Root root, ILocalization localization);
}

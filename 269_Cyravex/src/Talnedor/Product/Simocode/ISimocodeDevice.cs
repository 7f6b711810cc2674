/*
 * Extends the business object contract with a query that returns the articles plugged into the
 * device.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.Simocode
{
    internal interface ISimocodeDevice : IBusinessObject
    {
        IEnumerable<Article> GetArticlesPluggedInDevice();
    }
}

using Cyravex.Business.Model;
using Cyravex.Collections.Generic;
using Cyravex.XGraph;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides helper methods for the GraphPathValueConfigurationWizard.
    /// </summary>
    public interface IGraphPathValueConfigurationWizardService
    {
        /// <summary>
        /// Returns the GraphPathValues parsed from a XGraph.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesFromGraph(IXGraph graph);

        /// <summary>
        /// Returns the GraphPathValues parsed from a XGraph.
        /// Statics are calculated using the new Graph Processor.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValuesFromGraphWithNewProcessor(IXGraph graph);

        /// <summary>
        /// Returns a collection of articles in the order they are used in the XGraph
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        IEnumerable<IArticle> GetOrderedArticles(IXGraph graph);

        /// <summary>
        /// Applies given GraphPathValues on the product definition graph calculated from given businessObject. restoreError will be true if exceptions occured while trying to restore the existing values.
        /// </summary>
        /// <param name="businessObject"></param>
        /// <param name="graphPathValues"></param>
        /// <param name="restoreError"></param>
        /// <returns></returns>
        IXGraph GetProductDefinitionGraphWithGraphPathValues(IBusinessObject businessObject, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, out bool restoreError);
    }
}

using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ITransactionValidator
    {
        /// <summary>
        /// This method is called each time when any transaction on graph has been performed (to execute the method
        /// on graph change RecalculationMethod.IfOnGraphChang has to be assigned).
        /// The method should delete all Validation attached to the given graph
        /// and to recalculate the validations according to some business rules and to attach all new resulted validations to the graph.
        /// The changes are available in the changes param. 
        /// </summary>
        /// <param name="graph">the modified graph</param>
        /// <param name="changes">changes done by last transaction</param>
        void OnChange(
                IGraph graph,
                GraphChangeSet changes);
    }
}

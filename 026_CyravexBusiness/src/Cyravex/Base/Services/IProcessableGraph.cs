using System.Collections.Generic;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Collections.Generic;
using Cyravex.Graph.GraphPathValues;
using Cyravex.XGraph;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Contract for a graph that can be processed as a whole or starting from one edited node, with
    /// cached results and graph path values.
    /// </summary>
    public interface IProcessableGraph
    {
        void Process();
        /// <summary>
        /// Processes the graph in response to a change of the given node.
        /// </summary>
        void Process(IXNode editedNode);
        IXGraph Graph { get; }
        void ResetCache();
        /// <summary>
        /// Each entry pairs a string key with a dictionary of values for that key.
        /// </summary>
        void SetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues);

        /// <summary>
        /// By default both user values and default values are returned; UseHasUserValue limits the
        /// output to user values.
        /// </summary>
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(
            GraphPathValuesSelectMode selectMode = GraphPathValuesSelectMode.UseUserValueAndDefaultValue);

        /// <summary>
        /// Creates a dictionary using the copied elements as keys and the GraphElementInstanceId as values.
        /// </summary>
        /// <returns>Dictionary containing mappings of copied elements to GraphElementInstanceIds.</returns>
        Dictionary<IXNode, GraphElementInstanceId> GetCopiedElementToTemplateGroupElementIndexMap();

        /// <summary>
        /// Restores the selection of an instance of ProcessableGraph.
        /// </summary>
        /// <param name="mlfbs">List of mlfbs to restore.</param>
        void RestoreSelection(IEnumerable<string> mlfbs);
    }
}

namespace Cyravex.Base.ValueObjects.ModuleAccessories
{
    /// <summary>
    /// Provides the method that's used to decide which graph path values to return.
    /// </summary>
    public enum GraphPathValuesSelectMode
    {
        /// <summary>
        /// Indicates that both - user values and default values - should be included in the output.
        /// </summary>
        UseUserValueAndDefaultValue,

        /// <summary>
        /// Indicates that only user values should be included in the output.
        /// </summary>
        UseHasUserValue
    }
}

/*
 * Defines how a wrapped IXGraph is processed, with or without an edited node, and how graph path
 * values are read and written as dictionaries keyed by path string.
 */
using Cyravex.Collections.Generic;
using Cyravex.Graph.GraphPathValues;
using Cyravex.XGraph;
using System.Collections.Generic;

namespace Cyravex.Business.Services
{
    /// <summary>
    /// Chooses which values GetGraphPathValues returns; its default is UseUserValueAndDefaultValue.
    /// </summary>
    public enum GraphPathValuesSelectMode { UseUserValueAndDefaultValue, UseHasUserValue }

    public interface IProcessableGraph
    {
        IXGraph Graph { get; }
        void Process();
        void Process(IXNode editedNode);
        void RestoreSelection(IEnumerable<string> mlfbs);
        void ResetCache();
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object?>>> GetGraphPathValues(GraphPathValuesSelectMode selectMode = GraphPathValuesSelectMode.UseUserValueAndDefaultValue);
        void SetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object?>>> graphPathValues);
        Dictionary<IXNode, GraphElementInstanceId> GetCopiedElementToTemplateGroupElementIndexMap();
    }
}

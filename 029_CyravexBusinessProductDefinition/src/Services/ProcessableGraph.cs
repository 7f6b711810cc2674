/*
 * Wraps a product definition graph and a conditioned action processor behind IProcessableGraph.
 * The graph is exposed as the plain IXGraph. Processing, cache reset, restoring a selection and
 * the template index map all go to the processor. Reading graph path values goes through
 * GraphPathValueHelper with this wrapper, while writing passes the graph and the processor to the
 * helper.
 */
using System.Collections;
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph.Algorithms;
using Cyravex.Graph.GraphPathValues;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Services
{
    public class ProcessableGraph : IProcessableGraph
    {
        private readonly IProductDefinitionGraph _graph;
        private readonly ConditionedActionProcessor _processor;

        public ProcessableGraph(IProductDefinitionGraph graph, ConditionedActionProcessor processor)
        {
            _graph     = graph;
            _processor = processor;
        }

        /// <summary>
        /// The product definition graph is returned as is, typed as IXGraph, so callers edit the
        /// same instance the processor works on.
        /// </summary>
        public IXGraph Graph => _graph;

        public Dictionary<IXNode, GraphElementInstanceId> GetCopiedElementToTemplateGroupElementIndexMap()
        {
            return _processor.GetCopiedElementToTemplateGroupElementIndexMap();
        }

        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(
            GraphPathValuesSelectMode                                                   selectMode = default
        )
        {
            return GraphPathValueHelper.GetGraphPathValues(this, selectMode);
        }

        public void Process()
        {
            _processor.Process();
        }

        public void Process(IXNode editedNode)
        {
            // The as cast means a node that is not an InputElement reaches the processor as null.
            _processor.Process(editedNode as InputElement);
        }

        public void ResetCache()
        {
            // Resetting the cache is done by the processor's Reset, since the wrapper holds no
            // cached state of its own.
            _processor.Reset();
        }

        public void RestoreSelection(IEnumerable<string> mlfbs)
        {
            _processor.RestoreSelection(mlfbs);
        }

        public void SetGraphPathValues(
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues
        )
        {
            // The processor is handed over together with the graph, so the helper can use it while
            // the values are written.
            GraphPathValueHelper.SetProductDefinitionGraphValues(_graph, graphPathValues, _processor);
        }
    }
}

/*
 * Creates serializers either empty or for a given graph; the context container parameter is
 * optional and defaults to null.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Structures;

namespace Cyravex.Business.SelectionTool.Serialization
{
    public interface ITiaFileSerializerFactory
    {
        ITiaFileSerializer Construct();

        ITiaFileSerializer Construct(ISolutionGraph graph, StructuredContextContainer contextContainer = null);
    }
}

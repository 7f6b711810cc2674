/*
 * Creates read-only and writable accessors for an Identifiable, creates new or read-only graphs,
 * and turns an accessor back into its Identifiable.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IPluginGraphAccessorFactory
    {
        IReadOnlyAccessor CreateAccessor(Identifiable identifiable);
        /// <summary>
        /// The generic form constrains TAccessor to a class that implements IReadOnlyAccessor.
        /// </summary>
        TAccessor CreateAccessor<TAccessor>(Identifiable identifiable) where TAccessor : class, IReadOnlyAccessor;
        IGraph CreateGraph();
        IReadOnlyGraph CreateReadOnlyGraph();
        IReadOnlyGraph CreateReadOnlyGraph(ISolutionGraph graph);
        IAccessor CreateWritableAccessor(Identifiable identifiable);
        Identifiable ExtractIdentifiable(IReadOnlyAccessor accessor);
    }    
}

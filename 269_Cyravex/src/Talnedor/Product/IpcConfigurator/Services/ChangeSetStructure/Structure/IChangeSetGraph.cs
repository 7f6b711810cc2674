namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure
{
	using System;
	using Cyravex.ComponentModel;
	using Cyravex.Graph;
	using Cyravex.Runtime.Serialization;
	using Cyravex.Business.ProductDefinition.Model.Associations;
	using Cyravex.Business.Model;
	using Cyravex.XGraph;

	/// <summary>
	/// Graph interface for the ChangeSet feature.
	/// </summary>
	/// <inheritdoc cref="IXGraph"/>
	/// <inheritdoc cref="IXGraph{TXGraph,TXNode,TXEdge}"/>
	internal interface IChangeSetGraph : IXGraph
	{
		/// <summary>
		/// Adds a <see cref="IdentifiableAssociation"/> to the <see cref="ChangeSetGraph{TChangeSet,TIpcIdentifiableAssociationDatasource,TIpcTagAssignmentDataSource,TIpcOrderKeyDataSource,TIpcOptionDataSource}"/>
		/// </summary>
		/// <param name="identifiableAssociation">An <see cref="IdentifiableAssociation"/>.</param>
		void Add(IdentifiableAssociation identifiableAssociation);

		/// <summary>
		/// Adds a <see cref="ChangeSet"/> to the <see cref="ChangeSetGraph{TChangeSet,TIpcIdentifiableAssociationDatasource,TIpcTagAssignmentDataSource,TIpcOrderKeyDataSource,TIpcOptionDataSource}"/>
		/// </summary>
		/// <param name="changeSet">A <see cref="ChangeSet"/> to add.</param>
		void Add(ChangeSet changeSet);

		/// <summary>
		/// Checks if the given IBusinessObject is included in the graph.
		/// </summary>
		/// <param name="businessObject">The <see cref="IBusinessObject"/> to check.</param>
		/// <returns>true, if the object exists in the graph, otherwise false.</returns>
		bool ExistsIdentifiable(IBusinessObject businessObject);

		/// <summary>
		/// Checks if any object in the graph meets the condition defined by the specified <paramref name="predicate"/>.
		/// </summary>
		/// <param name="predicate">The expression to test the objects in the graph against.</param>
		/// <returns>True, if any object meets the predicate, otherwise false.</returns>
		bool ExistsIdentifiable(Func<IBusinessObject, bool> predicate);
	}
}

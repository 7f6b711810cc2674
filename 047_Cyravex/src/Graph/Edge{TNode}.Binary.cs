/*
 * Writes an edge as its base data, its aggregation and references to its source and target nodes.
 * On reading, the node references are resolved only later, in DeserializeReferences.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Graph
{
	/// <summary>
	/// Binary serialization of an edge: the aggregation and references to its source and target nodes.
	/// </summary>
	public abstract partial class Edge<TNode>
	{
		protected Edge(IDeserializationContext context)
			: base(context)
		{
			_aggregation = context.ReadEnum<AggregationType>();
			// Two ids are pushed, first the source and then the target, and DeserializeReferences
			// pops them in that same order. Both places must stay in step with the write order in
			// Serialize.
			context.ReadAndPushReferenceId<TNode>();
			context.ReadAndPushReferenceId<TNode>();
		}

		public override void Serialize(ISerializationContext context)
		{
			base.Serialize(context);
			context.Write(_aggregation);
			context.WriteReference(_source as IBinarySerializable);
			context.WriteReference(_target as IBinarySerializable);
		}

		public override void DeserializeReferences(IDeserializationContext context)
		{
			base.DeserializeReferences(context);
			_source = context.ReadReference<TNode>(context.PopReferenceId());
			_target = context.ReadReference<TNode>(context.PopReferenceId());
		}
	}
}

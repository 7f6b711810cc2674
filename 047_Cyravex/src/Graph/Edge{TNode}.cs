using System;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cyravex.Graph
{
	/// <summary>
	/// Represents an edge connecting two <see cref="INode"/>s.
	/// </summary>
	/// <typeparam name="TNode">The type of nodes the edge can relate to.</typeparam>
	[Serializable]
	[DebuggerDisplay("Type={Type}, Source(Id={Source.Id}, Name={Source.Name}, Type={Source.Type}), Target(Id={Target.Id}, Name={Target.Name}, Type={Target.Type})")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By reason of reuse.")]
	public abstract partial class Edge<TNode> : GraphElement, IEdge<TNode>
		where TNode : INode
	{
		#region Members
		private TNode _source;
		private TNode _target;
		private AggregationType _aggregation;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Edge{TNode}"/> class assigning a new identifier.
		/// </summary>
		protected Edge()
		{			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Edge{TNode}" /> class assigning a new identifier if <paramref name="initializeId"/> is true.
		/// </summary>
		/// <param name="initializeId">if set to <c>true</c> [initialize identifier].</param>
		protected Edge(bool initializeId)
			: base(initializeId)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Edge{TNode}" /> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		/// <exception cref="System.ArgumentNullException">info</exception>
		protected Edge(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// This check runs after the base constructor has already used info, so it does not
			// stop that earlier use.
			if (info == null)
				throw new ArgumentNullException("info");

			// Keys "Source" and "Target" must match those written in GetObjectData. Values are
			// read as the declared TNode type.
			Type tnode = typeof(TNode);
			Source = (TNode)info.GetValue("Source", tnode);
			Target = (TNode)info.GetValue("Target", tnode);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the aggregation type of this edge.
		/// </summary>
		[Persistent]
		public AggregationType Aggregation
		{
			get { return _aggregation; }
			set
			{
				AggregationType oldValue = _aggregation;
				_aggregation = value;
				// The field is updated even when notifications are off. Only the change event is
				// skipped.
				if (NotificationEnabled)
					this.NotifyPropertyChanged(()=>Aggregation, oldValue);
			}
		}

		/// <summary>
		/// Gets or sets the source of the edge.
		/// </summary>
		[Persistent("Id")]
		public TNode Source
		{
			get { return _source; }
			set
			{
				TNode oldValue = _source;
				_source = value;
				if (NotificationEnabled)
					this.NotifyPropertyChanged(()=>Source, oldValue);
			}
		}

		/// <summary>
		/// Gets or sets the target of the edge.
		/// </summary>
		[Persistent("Id")]
		public TNode Target
		{
			get { return _target; }
			set
			{
				TNode oldValue = _target;
				_target = value;
				if (NotificationEnabled)
					this.NotifyPropertyChanged(()=>Target, oldValue);
			}
		}
		#endregion

		#region IEdge<TNode> Members

		/// <summary>
		/// Returns an enumerator that iterates through all related nodes.
		/// </summary>
		/// <returns>
		/// An enumerator that can be used to iterate through the related nodes.
		/// </returns>
		public IEnumerable<TNode> Nodes
		{
			get
			{
				// Always yields exactly two items, Source then Target, even when either is null or
				// both are the same node.
				yield return Source;
				yield return Target;
			}
		}
		#endregion

		/// <summary>
		/// Gets the object data.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		/// <exception cref="System.ArgumentNullException">info</exception>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			base.GetObjectData(info, context);

			// Writes the same keys that the serialization constructor reads. Renaming one side
			// breaks deserialization of existing data.
			info.AddValue("Source", Source);
			info.AddValue("Target", Target);
		}

		/// <summary>
		/// Determines whether this instance is of the specified <see cref="AggregationType"/>.
		/// </summary>
		/// <param name="aggregation">The aggregation type to check.</param>
		/// <returns>
		///   <c>true</c> if this instance is the of aggregation; otherwise, <c>false</c>.
		/// </returns>
		public bool IsOfAggregation(AggregationType aggregation)
		{
			// all means it is always true
			if (AggregationType.All == aggregation)
				return true;

			// check if undetermined
			if (AggregationType.Undetermined == aggregation && AggregationType.Undetermined == Aggregation)
				return true;

			// check if shared
			if (AggregationType.Shared == aggregation && AggregationType.Shared == Aggregation)
				return true;

			// check if inverse
			if (AggregationType.Inverse == aggregation && AggregationType.Inverse == Aggregation)
				return true;

			return false;
		}

		/// <summary>
		/// Called when the properties collection changed.
		/// </summary>
		/// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		protected override void OnPropertiesCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			var args = new ObjectChangedEventArgs(this, Properties, e);

			// On Remove, NewItems is not read, so the event is forwarded with its default action.
			if (NotifyCollectionChangedAction.Remove != e.Action)
			{
				var item = new KeyValuePair<string, object>();
				// Only the first new item is inspected, and non-pair items leave item at its
				// default with a null Key. A change to a "Source" or "Target" property is
				// escalated to ObjectChanged.
				if (e.NewItems[0] is KeyValuePair<string, object>)
					item = (KeyValuePair<string, object>)e.NewItems[0];

				if ("Source" == item.Key || "Target" == item.Key)
					args.Action = ObjectChangedAction.ObjectChanged;
			}

			InvokeObjectChanged(args);
		}

		#region Nested type: PropertyNames

		/// <summary>
		/// Contains the property identifier names.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reason: Auto generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reason: Auto generated code.")]
		public struct PropertyNames
		{
			/// <summary>
			/// The source.
			/// </summary>
			public const string Source = "Source";
			/// <summary>
			/// The target.
			/// </summary>
			public const string Target = "Target";
		}
		#endregion
	}
}

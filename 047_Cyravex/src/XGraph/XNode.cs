/*
 * A graph node that keeps its incident edges in an observable list and republishes changes as
 * ObjectChanged events. Changes to the list are forwarded with the node as sender. Property
 * changes on an attached edge are forwarded with the edge as sender. Edge handlers are attached
 * when edges are added and when the node is restored by binary serialization, and they are
 * detached on removal. AddEdge checks that each edge touches this node, while UncheckedAddEdge and
 * Update skip those checks.
 */
using Cyravex.ComponentModel;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace Cyravex.XGraph
{
    /// <summary>
    /// Represents a xgraph node
    /// </summary>
    [Serializable]
    [DebuggerDisplay( "Id={Id}, Name={Name}, Type={Type}" )]
    public class XNode : GraphElement, IXNode
    {
        /// <summary>
        /// Holds the key for the edge list in serialization info. GetObjectData and the
        /// serialization constructor must use the same name.
        /// </summary>
        public struct PropertyNames
        {
            public const string InternalEdges = "InternalEdges";
        }

        #region Fields

        ObservableCollection<IXEdge> _edges;

        #endregion

        #region Constructors

        public XNode() {}

        public XNode( bool initializeId ) : base( initializeId ) {}

        public XNode( Runtime.Serialization.IDeserializationContext context ) : base( context ) {}

        protected XNode( SerializationInfo info, StreamingContext context ) : base( info, context )
        {
            // Only the list is restored here. Its handlers are attached in the OnDeserialized
            // callback, after the object graph has been rebuilt.
            _edges = ( ObservableCollection<IXEdge> )info.GetValue( PropertyNames.InternalEdges, typeof( ObservableCollection<IXEdge> ) );
        }

        #endregion

        #region Properties

        /// <summary>
        /// The collection is created on first use. The change handler is attached here or after
        /// deserialization, so adding or removing edges is forwarded as ObjectChanged with this node as sender.
        /// </summary>
        protected IList<IXEdge> InternalEdges
        {
            get
            {
                if( _edges == null )
                {
                    _edges                      = new ObservableCollection<IXEdge>();
                    _edges.CollectionChanged += OnEdgesCollectionChanged;
                }
                return _edges;
            }
        }

        /// <summary>
        /// Dispose sets this flag to silence both forwarding handlers.
        /// </summary>
        protected bool IsDisposing { get; set; }

        #endregion

        #region Methods

        #region Protected

        protected void FireObjectChanged( object sender, ObjectChangedEventArgs args ) {}

        protected override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
            info.AddValue( PropertyNames.InternalEdges, _edges );
        }

        #endregion

        #region Private

        /// <summary>
        /// Attaches the collection and edge change handlers once the object graph is restored.
        /// </summary>
        [OnDeserialized]
        void AttachEdgeHandlersAfterDeserialization( StreamingContext context )
        {
            // A node serialized before its edge list was ever used has no list; the getter creates
            // and hooks one later.
            if( _edges == null )
            {
                return;
            }
            _edges.CollectionChanged += OnEdgesCollectionChanged;
            foreach( IXEdge edge in _edges )
            {
                edge.ObjectChanged += OnEdgeObjectChanged;
            }
        }

        /// <summary>
        /// Only edge property changes are passed on, with the edge kept as sender; any other action
        /// stops here.
        /// </summary>
        void OnEdgeObjectChanged( object sender, ObjectChangedEventArgs args )
        {
            if( IsDisposing )
            {
                return;
            }

            switch( args.Action )
            {
                case ObjectChangedAction.PropertyChanged:
                    {
                        InvokeObjectChanged( new ObjectChangedEventArgs( sender, args.PropertyChangedEventArgs ) );
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        void OnEdgesCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            if( IsDisposing )
            {
                return;
            }
            // The forwarded args carry this node as sender, its Edges view and the original
            // collection change.
            InvokeObjectChanged( new ObjectChangedEventArgs( this, Edges, e ) );
        }

        #endregion

        #region IGraphNode Members

        public bool AddEdge( params IXEdge [] edges )
        {
            if( edges == null )
            {
                throw new ArgumentException( "edges" );
            }
            bool result = false;

            // Except skips edges already on this node and repeats within the arguments, so
            // AddEdge(e, f) with e present adds only f and returns true, while AddEdge(e) returns
            // false. Except reads the current edges into a set when enumeration starts, so adding
            // inside the loop does not disturb it.
            foreach( IXEdge edge in edges.Except( InternalEdges ) )
            {
                if( edge.Source == null || edge.Target == null )
                {
                    throw new XNodeException( "invalid edge" );
                }
                // An edge qualifies if either end is this node, so both directions and self-loops
                // are accepted.
                if( !edge.Source.Equals( this ) && !edge.Target.Equals( this ) )

                {
                    throw new XNodeException( "invalid edge" );
                }
                InternalEdges.Add( edge );
                edge.ObjectChanged += OnEdgeObjectChanged;
                result             =  true;
            }
            return result;
        }

        /// <summary>
        /// Adds with no null, duplicate or endpoint checks, so the caller must ensure the edge is
        /// new and touches this node.
        /// </summary>
        public void UncheckedAddEdge(IXEdge edge)
        {
            InternalEdges.Add(edge);
            edge.ObjectChanged += OnEdgeObjectChanged;
        }

        public void Clear()
        {
            // Removes every edge regardless of aggregation. ToArray copies the list first so it is
            // not changed while being read.
            RemoveEdge( AggregationType.All, Edges.ToArray() );
        }

        public override object Clone()
        {
            var clone = (IXNode)base.Clone();
            CopyPropertiesTo(clone);

            // The clone gets the same edge objects, not copies, added through the checking
            // AddEdge.
            clone.AddEdge( Edges.ToArray() );
            return clone;
        }

        public void Dispose()
        {
            // The flag is set before Clear so that removing the edges raises no forwarded events.
            IsDisposing = true;
            Clear();
            base.Dispose();
        }


        public IEnumerable<IXEdge> Edges
        {
            get
            {
                return InternalEdges;
            }
        }


        public IEnumerable<IXEdge> GetIncomingEdges( AggregationType aggregation = AggregationType.Composite )
        {
            foreach( IXEdge edge in Edges )
            {
                // Incoming means this node is the Target, so a self-loop appears in both incoming
                // and outgoing results. The iterator is lazy and reads the live list.
                if( !edge.IsOfAggregation( aggregation ) ||!edge.Target.Equals( this ) )
                {
                    continue;
                }
                yield return edge;
            }
        }


        public IEnumerable<IXEdge> GetOutgoingEdges( AggregationType aggregation = AggregationType.Composite )
        {
            foreach( IXEdge edge in Edges )
            {
                if( !edge.IsOfAggregation( aggregation ) || !edge.Source.Equals( this ) )
                {
                    continue;
                }
                yield return edge;
            }
        }


        public bool RemoveEdge( AggregationType aggregation = AggregationType.Composite, params IXEdge [] edges )
        {
            if( edges == null )
            {
                throw new ArgumentException( "edges" );
            }
            bool succeeded = true;
            foreach( IXEdge edge in edges.ToList() )
            {
                // An edge whose aggregation does not match is skipped and leaves succeeded
                // unchanged. With Composite, [a(Composite), b(other)] removes a, skips b and
                // returns true. If a is not on this node, its removal fails, the loop stops and b
                // is never examined.
                if( aggregation == AggregationType.All || aggregation == edge.Aggregation )
                {
                    succeeded = InternalEdges.Remove( edge );
                    if( succeeded )
                    {
                        edge.ObjectChanged -= OnEdgeObjectChanged;
                    }
                }

                if( !succeeded )
                {
                    break;
                }
            }
            return succeeded;
        }


        public void Update( object obj )
        {
            var node = obj as XNode;
            if( null == node )
            {
                throw new ArgumentException( "obj is not of type Node" );
            }

            // The other node's edges are appended directly, without AddEdge's checks or an edge
            // change handler, before base updates the remaining state.
            foreach( IXEdge edge in node.Edges )
            {
                InternalEdges.Add( edge );
            }

            base.Update( obj );
        }

        #endregion IGraphNode Members

        #endregion
    }
}

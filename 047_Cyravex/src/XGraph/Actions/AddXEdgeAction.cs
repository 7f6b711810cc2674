/*
 * Four patch actions that apply one change to the graph held by an AbstractPatch. Each one checks
 * the patch, works on patch.Value or on the given element, and returns patch.Value. The add and
 * remove actions ignore location. When the value is not the expected edge or node type, they
 * return the graph unchanged. The property action uses location as the property key and throws
 * when it cannot remove that property.
 */
using System;
using Cyravex.Graph;
using Cyravex.Undo;
 

namespace Cyravex.XGraph.Actions
{
    public class AddXEdgeAction : IPatchAction<IXGraph, object, IGraphElement>
    {
        #region IPatchAction<IXGraph,object,IGraphElement> Members

        public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
        {
            if( patch == null )
            {
                throw new ArgumentNullException( "patch" );
            }
            // A node or any other non-edge element fails this cast, and the graph is returned
            // untouched instead of throwing.
            var edge = value as IXEdge;
            if( edge == null )
            {
                return patch.Value;
            }
            patch.Value.AddEdge( edge );

            return patch.Value;
        }

        #endregion
    }

    public class AddXNodeAction : IPatchAction<IXGraph, object, IGraphElement>
    {
        #region IPatchAction<IXGraph,object,IGraphElement> Members

        public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
        {
            if( patch == null )
            {
                throw new ArgumentNullException( "patch" );
            }
            // Only IXNode values are added, matching the edge action; any other element leaves the
            // graph as it was.
            var node = value as IXNode;
            if( node == null )
            {
                return patch.Value;
            }
            patch.Value.AddNode( node );

            return patch.Value;
        }

        #endregion
    }

    public class RemoveXEdgeAction : IPatchAction<IXGraph, object, IGraphElement>
    {
        #region IPatchAction<IXGraph,object,IGraphElement> Members

        public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
        {
            if( patch == null )
            {
                throw new ArgumentNullException( "patch" );
            }
            var edge = value as IXEdge;
            if( edge == null )
            {
                return patch.Value;
            }
            // The return value of RemoveEdge is not inspected here; the graph is returned whether
            // or not the edge was present.
            patch.Value.RemoveEdge( edge );
            return patch.Value;
        }

        #endregion
    }

    public class RemoveXGraphElementPropertyAction : IPatchAction<IXGraph, object, IGraphElement>
    {
        #region IPatchAction<IXGraph,object,IGraphElement> Members

        public IXGraph Execute(AbstractPatch<IXGraph> patch, object location, IGraphElement value)
        {
            if( patch == null )
            {
                throw new ArgumentNullException( "patch" );
            }
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }

            // The key is the location's string form, so any object whose ToString yields the
            // property name works. An empty result is rejected with the same exception as null.
            string locationString = location.ToString();
            if( string.IsNullOrEmpty( locationString ) )
            {
                throw new ArgumentNullException( "location" );
            }
            // The property is removed from the element itself, not through patch.Value. A missing
            // key makes RemoveProperty return false, which surfaces as a general Exception.
            if (!value.RemoveProperty(locationString))
            {
                throw new Exception("remove property failed.");
            }

            return patch.Value;
        }

        #endregion
    }
}

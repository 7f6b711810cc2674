/*
 * Works with the association whose source and target are the same device in a solution graph, and
 * with its properties keyed "GraphPath{...". GetOrCreateSelectionExtension returns the association
 * the device already has in that graph, or creates and attaches a new one. IsSelectionExtension is
 * the test for that self-loop shape. GetGraphPathProperties reads the graph path entries,
 * SetGraphPathProperties writes entries back and converts scalar dictionaries and lists, and
 * ClearModuleExtensionProperties removes the graph path entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Model
{
	public static class IdentifiableAssociationHelper
	{
		public static void ClearModuleExtensionProperties( ISolutionGraph graph, IdentifiableAssociation association )
		{
			if( graph == null )
				throw new ArgumentNullException( "graph" );
			if( association == null )
				throw new ArgumentNullException( "association" );

			// ToDictionary collects all matching entries before any removal starts, so
			// RemoveProperty never changes the property dictionary while it is still being
			// enumerated.
			GetGraphPathProperties( association )
				.ToDictionary( pair => pair.Key, pair => pair.Value )
				.ForEach( property =>
				{
					association.RemoveProperty( property.Key );
				} );
		}

		public static IEnumerable<KeyValuePair<string, Cyravex.Collections.Generic.IScalarTypeDictionary<string, object>>> GetGraphPathProperties( this IdentifiableAssociation association )
		{
			var returnPaths = new List<KeyValuePair<string, Cyravex.Collections.Generic.IScalarTypeDictionary<string, object>>>();
            // A null association gives an empty list instead of an exception.
            if (association == null)
			{
				return returnPaths;
			}
			// Only keys that begin with the exact prefix "GraphPath{" match; an entry whose value
			// is not an IScalarTypeDictionary is still returned, with null as its value from the
			// as cast.
			foreach( var property in 
				association.GetPropertyDictionary().Where(p => p.Key.StartsWith("GraphPath{")) )
			{
				returnPaths.Add(new KeyValuePair<string, Cyravex.Collections.Generic.IScalarTypeDictionary<string, object>>(property.Key, property.Value as Cyravex.Collections.Generic.IScalarTypeDictionary<string, object>));
			}
			return returnPaths;
		}

        public static IdentifiableAssociation GetOrCreateSelectionExtension(this ISolutionGraph solutionGraph, Device device)
		{
            var graphPath = device.GetDeviceExtension(solutionGraph);
			if( null != graphPath)
			{
				return graphPath;
			}
			// Source and target are both the device, which is the shape IsSelectionExtension and
			// GetSelectionExtension look for later.
			graphPath = SolutionFactory.CreateIdentifiableAssociation(device, device);
			device.Add(graphPath, solutionGraph);

			return graphPath;
		}

		public static IdentifiableAssociation GetSelectionExtension( ISolutionGraph solutionGraph, Identifiable identifiable )
		{
		    return solutionGraph.GetOutgoingAssociations(identifiable).FirstOrDefault(association => IsSelectionExtension(identifiable, association));
		}

        public static bool IsSelectionExtension(Cyravex.Business.Model.IBusinessObject businessObject, IdentifiableAssociation edge)
        {
            // The object casts force reference comparison, so any overloaded equality operator on
            // these types is bypassed.
            return (object)edge.Source == (object)businessObject && (object)edge.Target == (object)businessObject;
        }

        public static void SetGraphPathProperties( this IdentifiableAssociation association, IEnumerable<KeyValuePair<string, Cyravex.Collections.Generic.IScalarTypeDictionary<string, object>>> graphPathValues )
		{
			foreach (var graphPathValue in graphPathValues)
			{
				// Dictionary values are checked first and stored through ToScalarTypeDictionary,
				// lists through ToScalarTypeList, and any other value is stored as it is; a value
				// implementing both interfaces is therefore stored as a dictionary, and a null
				// value makes GetType throw.
				if (graphPathValue.Value.GetType().ImplementsGenericInterface(typeof(Cyravex.Collections.Generic.IScalarTypeDictionary<,>)))
				{
					association.SetProperty(graphPathValue.Key, ((Cyravex.Collections.Generic.IScalarTypeCollection<KeyValuePair<string, object>>)graphPathValue.Value).ToScalarTypeDictionary(), true);
					continue;
				}
				if (graphPathValue.Value.GetType().ImplementsGenericInterface(typeof(Cyravex.Collections.Generic.IScalarTypeList<>)))
				{
					association.SetProperty(graphPathValue.Key, ((Cyravex.Collections.Generic.IScalarTypeCollection<KeyValuePair<string, object>>)graphPathValue.Value).ToScalarTypeList(), true);
					continue;
				}
				association.SetProperty(graphPathValue.Key, graphPathValue.Value, true);
			}
		}
	}
}

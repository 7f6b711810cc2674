using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	internal static class CommandHelper
	{
		/// <summary>
		///     Converts the given business object to a <see cref="IProjectTreeItem" /> with the given converter.
		/// </summary>
		internal static IProjectTreeItem ConvertProjectTreeItem( Identifiable identifiable,
			IProjectTreeItemConverter converter )
		{
			// The converter may return null; callers filter those out.
			return converter.Convert( identifiable );
		}

		/// <summary>
		///     If it expects 1 or more objects all of the following will be converted with
		///     <see cref="ConvertProjectTreeItem( Identifiable, IProjectTreeItemConverter )" />.
		/// </summary>
		internal static IEnumerable<IProjectTreeItem> ConvertProjectTreeItemsFromCommandParameter( object parameter,
			IProjectTreeItemConverter converter )
		{
			if ( parameter is Identifiable selectedObject )
			{
				var projectTreeItem = ConvertProjectTreeItem( selectedObject, converter );
				if ( null != projectTreeItem )
				{
					// A single object that converts to null falls through to the enumerable check
					// and so yields nothing.
					return projectTreeItem.Yield();
				}
			}

			return parameter is IEnumerable enumerable
				? enumerable.OfType<Identifiable>()
					.Select( i => ConvertProjectTreeItem( i, converter ) )
					.Where( i => null != i )
				: [];
		}

		internal static Project FindParentGroup( ISolutionGraph graph, IIdentifiable<string> identifiable )
		{
			// Visited ids stop the walk on a cycle in the parent chain.
			var visitedIdentifiableIds = new HashSet<string>();
			while ( null != identifiable && identifiable is not Project )
			{
				identifiable = graph.GetParent<Identifiable>( identifiable );

				// A missing parent gives a null id; the loop then ends on the null check.
				if ( !visitedIdentifiableIds.Add( identifiable?.Id ) )
				{
					break;
				}
			}

			return identifiable as Project;
		}
	}
}

/*
 * Selection state that stores projects under the Projects key and lets GetValue answer a Project
 * key with the first stored project.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Collections.Generic;

namespace Cyravex.Business.SelectionTool.States
{
	public class ProjectsSelectedState : SelectionState
	{
		public ProjectsSelectedState()
		{
			InputKeys.Add( "Projects" );
		}

		public override object GetValue( object key )
		{
			if( key is string )
			{
				var keystring = (string) key;

				// Project has no stored entry, so it is derived from Projects, giving null if the
				// list is missing or empty.
				if( "Project" == keystring )
				{
					return Project;
				}

				return KeyValues.GetKeyValue( keystring );
			}

			return null;
		}

		public Project Project
		{
			get => Projects?.FirstOrDefault();
			// Setting one project replaces the whole list.
			set => Projects = new List<Project> { value };
		}

		public IEnumerable<Project> Projects
		{
			get => KeyValues.GetKeyValue( "Projects" ) as IEnumerable<Project>;
			set => KeyValues.SetKeyValue( "Projects", value );
		}

		public override IEnumerable<IIdentifiable<string>> SelectedObjects => Projects;
	}
}

/*
 * A selection message for projects. Project gives the first stored entry as a Project, which is
 * null if it is not one and throws if the list is empty. Projects filters the whole list down to
 * Project instances.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class ProjectsSelectedMessage : IdentifiableSelectedMessage
    {
        public ProjectsSelectedMessage(object sender, Project project) : base(sender, project)
        {
        }

        public ProjectsSelectedMessage(object sender, IEnumerable<Project> projects) : base(sender, projects)
        {
        }

        public Project Project => Identifiables.First() as Project;
        public IEnumerable<Project> Projects => Identifiables.OfType<Project>();
    }
}

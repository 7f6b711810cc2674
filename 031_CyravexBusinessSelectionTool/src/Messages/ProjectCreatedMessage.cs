/*
 * A creation message for one project. Project gives the first stored identifiable cast to Project,
 * or null if it has another type.
 */
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class ProjectCreatedMessage : IdentifiableCreatedMessage
    {
        public ProjectCreatedMessage(object sender, Project project) : base(sender, project)
        {
        }

        public Project Project => Identifiables.First() as Project;
    }
}

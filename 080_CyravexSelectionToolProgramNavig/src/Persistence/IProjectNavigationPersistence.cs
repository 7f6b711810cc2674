/*
 * Contract for reading and storing whether a project navigation object is shown expanded.
 */
using Cyravex.Business.SelectionTool.ProjectTree;

namespace Cyravex.SelectionTool.Program.Navigation.Persistence
{
    public interface IProjectNavigationPersistence
    {
        bool GetExpanded(IProjectNavigationObject navigationObject);

        void SetExpanded(IProjectNavigationObject navigationObject, bool isExpanded);
    }
}

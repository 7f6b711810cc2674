/*
 * Factory that turns an Identifiable model object into a project navigation object.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface INavigationObjectFactory
    {
        IProjectNavigationObject Create(Identifiable identifiable);
    }
}

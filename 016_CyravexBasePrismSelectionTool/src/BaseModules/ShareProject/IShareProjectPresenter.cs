/*
 * A project-sharing presenter that can target a given project id and raises share-link and
 * share-status events.
 */
using System;
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject
{
    public interface IShareProjectPresenter : IDisposable
    {
        void Refresh();
        void SetOptionalSolutionToShare(string projectId);
        event Action ShareLinkApplied;
        event Action ShareStatusChanged;
    }
}

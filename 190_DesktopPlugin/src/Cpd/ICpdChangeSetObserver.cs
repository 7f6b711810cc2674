/*
 * Extends change-set observation with a way to hand the observer the read-only project it works
 * against.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Cpd
{
    internal interface ICpdChangeSetObserver : IChangeSetObserver
    {
        void SetProject(IReadOnlyProject project);
    }
}

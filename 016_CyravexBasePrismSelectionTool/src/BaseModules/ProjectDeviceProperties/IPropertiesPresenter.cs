/*
 * A disposable device properties presenter that callers can refresh or reset.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties
{
    public interface IPropertiesPresenter : IDisposable
    {
        void Refresh();

        void Reset();
    }
}

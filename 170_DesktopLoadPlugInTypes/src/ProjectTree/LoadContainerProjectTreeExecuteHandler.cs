/*
 * Allows cut in the project tree only when the first selected item is a device whose property
 * container carries the current sizer version.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Load.PlugIn.Types.ProjectTree;

public class LoadContainerProjectTreeExecuteHandler : DefaultTreeExecuteHandler
{
    public override bool CanCut(IEnumerable<IProjectTreeItem> items)
    {
        // Only the first item decides; an empty selection or a first item that is not a device
        // gives null here and so returns false.
        IProjectTreeDevice container = items.FirstOrDefault() as IProjectTreeDevice;
        if (container is not null && Desktop.Common.Infrastructure.Commons.SizerVersionHelper.SizerVersionHelper.HasPropertyContainerTheCurrentSizerVersion(container.Device))
        {
            return true;
        }

        return false;
    }
}

/*
 * Exposes a collection of motion-control axis accessors through the Providers property.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Plugin
{
    public interface IMotionControlAccessorProvider
    {
        ICollection<IMotionControlAxisAccessor> Providers { get; }
    }
}

/*
 * Declares a SizerGroup subclass that adds nothing but a constructor passing objectId to the base.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.MultiAxis.Infrastructure.Interfaces.Navigation
{
    public class SizerMultiAxis : SizerGroup
    {
        public SizerMultiAxis(string objectId) : base(objectId)
        {
        }
    }
}

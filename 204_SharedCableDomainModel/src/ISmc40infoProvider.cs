/*
 * Exposes a free slot count and a slot usage test, and can clone itself.
 */
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainModel
{
    public interface ISmc40InfoProvider : ICloneable<ISmc40InfoProvider>
    {
        int GetNumberFreeSlots2();

        bool IsSlot2UsageGreater();
    }
}

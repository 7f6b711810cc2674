/*
 * Returns a permissible cable length that depends on shielding; the result is nullable.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices.Interfaces;

public interface IPermissibleCableLengthProvider: ICloneable<IPermissibleCableLengthProvider>
{
    SZDouble? GetPermissibleCableLength(bool isShielded);
}

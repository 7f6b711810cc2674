/*
 * Declares a cloneable provider of mechanical system data for the DC link.
 */
using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IMechanicalSystemDataProviderForDcLink : ICloneable<IMechanicalSystemDataProviderForDcLink>

{
    IMechanicalSystemDataForDcLink GetMechanicalSystemDataForDcLink();
}

/*
 * Declares CSM queries by order number and installation altitude (an integer): arrangement data
 * and derated output current.
 */
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainServices.Interfaces.Internal;

public interface ICsmDataProvider
{
    CsmDataForArrangement GetDataForArrangement(string csmOrderNumber, int installationAltitude);

    double GetDeratedOutputCurrent(string csmOrderNumber, int installationAltitude);
}

/*
 * Picks the endpoint filter from the kind of control unit: a single-axis control unit gets the
 * single-axis pipeline, and any other device gets the S120 pipeline, which needs the database
 * adapter held here.
 */
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.EndpointFilter.SingleAxis;
using Shared.DQ.DomainServices.EndpointFilter.SinamicsS120;
using Shared.DQ.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainServices.EndpointFilter
{
    public sealed class EndpointFilterFactory : IEndpointFilterFactory
    {
        private readonly IDBAdapterForControlElectronics _ceDbAdapter;

        public EndpointFilterFactory(IDBAdapterForControlElectronics ceDbAdapter)
        {
            _ceDbAdapter = ceDbAdapter;
        }

        public IEndpointFilter? Create(DriveCliqEndpoint controlUnit)
        {
            // A null control unit yields no filter rather than a default one, so callers must
            // handle null.
            if (controlUnit == null)
            {
                return null;
            }

            if (controlUnit.EndpointDevice.IsSingleAxisControlUnit())
            {
                return new SingleAxisFilter();
            }
            return new SinamicsS120Filter(_ceDbAdapter);
        }
    }
}

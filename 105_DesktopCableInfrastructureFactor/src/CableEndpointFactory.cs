using System.Collections.Generic;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

namespace Desktop.Cable.Infrastructure.Factories
{
    /// <summary>
    /// Shared.Cable has dependency to Shared.DQ. So the Adapter in Shared.Cable is used and an implementation in Desktop.Cable is needed.
    /// Problem: The Endpoint Object is 2 times as a solution. Cable and DQ.
    /// </summary>
    public sealed class CableEndpointFactory : ICableEndpointFactory, IDriveCliqEndpointFactory
    {
        #region Services

        private readonly ICableEndpointAdapter _endpointAdapter;

        #endregion

        #region Constructors

        public CableEndpointFactory(ICableEndpointAdapter endpointAdapter)
        {
            _endpointAdapter = endpointAdapter;
        }

        #endregion

        /// <summary>
        /// Passes the adapter's endpoints straight through without copying or filtering, so the
        /// same list serves both the cable and the DRIVE-CLiQ interfaces.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
        {
            return _endpointAdapter.GetEndpoints(accessorId);
        }
    }
}

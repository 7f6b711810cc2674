/*
 * Creates a new BrakingModuleData on each call, each one built on the database adapter passed to
 * the constructor.
 */
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Desktop.DCLink.Infrastructure.Factories;

public class BrakingModuleDataFactory : IBrakingModuleDataFactory
{
    private readonly IDBAdapterForFreqConv _dbAdapter;

    public BrakingModuleDataFactory(IDBAdapterForFreqConv dbAdapter)
    {
        _dbAdapter = dbAdapter;
    }

    /// <summary>
    /// Nothing is cached, so callers never share an instance.
    /// </summary>
    public IBrakingModuleData GetBrakingModuleData()
        => new BrakingModuleData(_dbAdapter);
}

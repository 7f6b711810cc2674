/*
 * Turns terminal module containers into DQ terminal module entries in creation-time order. Each
 * entry's width is read from the control electronics database by order number. Lookups go through
 * a time-based cache, so containers that share an order number query the database once while the
 * entry is held. Equality and hashing look only at the containers, not at the adapter or the
 * cache.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.DQ.DomainServices.Interfaces;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainServices.Interfaces.Database;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainServices.TerminalModules;

public sealed class TerminalModuleProviderForDQ : ITerminalModuleProviderForDQ,
                                                  ICloneable<ITerminalModuleProviderForDQ>,
                                                  IEquatable<TerminalModuleProviderForDQ>
{
    private readonly TimeBasedObjectCache<string, Converter.DomainModel.FrequencyConverter.TerminalModuleData> _cache;

    private readonly IEnumerable<TerminalModuleContainer> _containers;
    private readonly IDBAdapterForControlElectronics _dbAdapter;

    public TerminalModuleProviderForDQ(IEnumerable<TerminalModuleContainer> containers,
                                       IDBAdapterForControlElectronics dbAdapter)
    {
        // Every instance, clones included, starts with its own cache.
        _cache = new TimeBasedObjectCache<string, Converter.DomainModel.FrequencyConverter.TerminalModuleData>(10);
        _containers = containers;
        _dbAdapter = dbAdapter;
    }

    public ITerminalModuleProviderForDQ Clone()
    {
        return new TerminalModuleProviderForDQ(_containers.CloneEnumerable()?.ToArray(), _dbAdapter);
    }

    public IEnumerable<TerminalModuleForDQ> ProvideTerminalModules()
    {
        // ToArray materializes the result, so the database lookups run here once rather than on
        // each later enumeration.
        return _containers.OrderBy(x => x.CreationTime).Select(CreateDataForDQ).ToArray();
    }

    private TerminalModuleForDQ CreateDataForDQ(TerminalModuleContainer tm)
    {
        // The order number is the cache key, and the factory calls the adapter only on a cache
        // miss.
        var data = _cache.GetOrCreate(tm.OrderNumber, () => _dbAdapter.GetTerminalModuleDataFromOrderNumber(tm.OrderNumber));

        // A missing width becomes 0 rather than failing.
        return new TerminalModuleForDQ
        {
            Id = tm.Id,
            Width = data.Width.HasValue ? (double)data.Width.Value : 0,
        };
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as TerminalModuleProviderForDQ);
    }

    public bool Equals(TerminalModuleProviderForDQ other)
    {
        // The class does not overload ==, so this is a reference check.
        if (this == other)
        {
            return true;
        }
        return other != null
            && _containers.SequenceEqualSafe(other._containers);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(_containers.GetEnumerableHashCode());
    }
}

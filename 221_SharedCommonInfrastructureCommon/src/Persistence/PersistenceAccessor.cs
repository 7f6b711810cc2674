/*
 * Holds the current property store; reading Current before Set throws InvalidOperationException,
 * and each Set replaces the previous store.
 */
using System;

namespace Shared.Common.Infrastructure.Commons.Persistence
{
    public sealed class PersistenceAccessor : IPersistenceAccessor
    {
        private IPropertyPersistence? _persistence;

        public IPropertyPersistence Current => _persistence ?? throw new InvalidOperationException("Persistence was not set.");
        public void Set(IPropertyPersistence propertyPersistence)
        {
            _persistence = propertyPersistence;
        }
    }
}

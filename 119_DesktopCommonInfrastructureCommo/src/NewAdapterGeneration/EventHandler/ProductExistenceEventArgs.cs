using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public class ProductExistenceEventArgs : EventArgs
    {
        private List<ProductExistenceEntry> _changes;

        /// <summary>
        /// Gets the changes represented by product type and a change type.
        /// </summary>
        public IReadOnlyList<ProductExistenceEntry> Changes
        {
            get { return _changes; }
        }

        public ProductExistenceEventArgs(List<ProductExistenceEntry> changes)
        {
            // The list is stored without copying, so later changes to it by the caller show
            // through Changes.
            _changes = changes;
        }
    }

    /// <summary>
    /// This type pairs a product type with how it changed. Both are set only in the constructor.
    /// </summary>
    public class ProductExistenceEntry
    {
        /// <summary>
        /// Get the type of the changed product.
        /// </summary>
        public ProductType ChangedProductType { get; private set; }

        /// <summary>
        /// Gets the <see cref="ObjectChangeType"/> how the product was changed.
        /// </summary>
        public ObjectChangeType ChangeType { get; private set; }

        public ProductExistenceEntry(ProductType changedProductType, ObjectChangeType changeType)
        {
            ChangedProductType = changedProductType;
            ChangeType = changeType;
        }
    }
}

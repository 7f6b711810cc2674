/*
 * Holds whether a product is selected and which product strings go with it, and offers value
 * equality, hashing and cloning over those two fields. GetSelectedProducts exposes the stored list
 * only while the flag is set and hands back a fresh empty list otherwise. IsPowerConnectorNeeded
 * is a virtual hook that defaults to false.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation
{
    public class SelectedConverterInfo : EqualityComparerBase<SelectedConverterInfo>, ISelectedConverterInfo, ICloneable<ISelectedConverterInfo>
    {
        private readonly bool _isProductSelected;
        private readonly List<string> _selectedProducts;

        public SelectedConverterInfo(bool isProductSelected, List<string> selectedProducts)
        {
            _isProductSelected = isProductSelected;
            _selectedProducts = selectedProducts;
        }

        public ISelectedConverterInfo Clone()
        {
            // The clone keeps the same flag and receives the list as returned by CloneList, not
            // this instance's list reference.
            return new SelectedConverterInfo(_isProductSelected, _selectedProducts.CloneList());
        }

        #region Equals And Hash
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not SelectedConverterInfo o)
            {
                return false;
            }

            // The cheap flag check runs first, so the list contents are compared only when both
            // flags match.
            if (_isProductSelected != o._isProductSelected)
            {
                return false;
            }

            if (!_selectedProducts.SequenceEqualSafe(o._selectedProducts)) 
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash combines the flag with a hash of the list contents, which lines up with
            // Equals comparing contents rather than list identity.
            return HashCode.Combine(_isProductSelected, _selectedProducts.GetEnumerableHashCode());
        }

        #endregion

        public bool IsProductSelected() => _isProductSelected;

        public IReadOnlyList<string> GetSelectedProducts()
        {
            // When the flag is false, any strings that were stored are hidden and the caller gets
            // a new empty list.
            return IsProductSelected() ? _selectedProducts : new List<string>();
        }

        /// <summary>
        /// The base answer is false; a subclass can override it.
        /// </summary>
        public virtual bool IsPowerConnectorNeeded()
        {
            return false;
        }
    }
}

/*
 * Pairs the selection state at the two ends of a cable, the motor side and the converter side, as
 * one immutable value with cloning, equality and hashing.
 */
using System;
using System.Collections.Generic;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public class SelectedProductInfoAtCableEnds : EqualityComparerBase<SelectedProductInfoAtCableEnds>, ICloneable<SelectedProductInfoAtCableEnds>
    {
        public ISelectedMotorInfo SelectionInfoMotor { get; }

        public ISelectedConverterInfo SelectionInfoConverter { get; }

        public SelectedProductInfoAtCableEnds(ISelectedMotorInfo selectionInfoMotor, ISelectedConverterInfo selectionInfoConverter)
        {
            SelectionInfoMotor = selectionInfoMotor;
            SelectionInfoConverter = selectionInfoConverter;
        }


        /// <summary>
        /// Either side may be null; the null-conditional calls keep a missing side null in the
        /// clone instead of throwing.
        /// </summary>
        public SelectedProductInfoAtCableEnds Clone()
        {
            return new SelectedProductInfoAtCableEnds(SelectionInfoMotor?.Clone(), SelectionInfoConverter?.Clone());
        }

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

            var o = obj as SelectedProductInfoAtCableEnds;

            if (o == null)
            {
                return false;
            }

            // The default comparer accepts null on either side, so two instances that both lack a
            // motor or converter selection still match on that side.
            if (!EqualityComparer<ISelectedMotorInfo>.Default.Equals(SelectionInfoMotor, o.SelectionInfoMotor)) return false;
            if (!EqualityComparer<ISelectedConverterInfo>.Default.Equals(SelectionInfoConverter, o.SelectionInfoConverter)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine treats a null side as a fixed value, so hashing does not fail on a
            // missing selection.
            return HashCode.Combine(SelectionInfoMotor, SelectionInfoConverter);
        }
    }
}

using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Class describing an accessory which consumes 24V.
    /// </summary>
    public sealed record Converter24VConsumer : ICloneable<Converter24VConsumer>
    {
        /// <summary>
        /// Unique product identifier in the project. Typically the type code and selection steps joined together.
        /// </summary>
        public string Id { get; init; } = String.Empty;

        /// <summary>
        /// Nicely displayable name of the accessory.
        /// </summary>
        public string Name { get; init; } = String.Empty;

        /// <summary>
        /// Article number of the accessory.
        /// </summary>
        public string OrderNumber { get; init; } = String.Empty;

        /// <summary>
        /// The accessory's own consumption of 24VDC, in A. This is never 0 although the records are created that way.
        /// </summary>
        public double OwnConsumption { get; init; }

        /// <summary>
        /// Leaves all strings empty and the consumption at 0. Callers are expected to set
        /// OwnConsumption through init.
        /// </summary>
        public Converter24VConsumer()
        {
        }

        /// <summary>
        /// Required copy constructor for making the default clone operation compile smoothly.
        /// </summary>
        public Converter24VConsumer(Converter24VConsumer other)
        {
            // A null source gives empty strings and zero consumption instead of throwing.
            this.Id = other?.Id ?? String.Empty;
            this.OrderNumber = other?.OrderNumber ?? String.Empty;
            Name = other?.Name ?? String.Empty;
            OwnConsumption = other?.OwnConsumption ?? 0;
        }

        /// <summary>
        /// Going through the hassle of implementing this interface because without it it sometimes uses a
        /// different implementation of Clone and is iso incapable of cloning the constructed objects.
        /// </summary>
        /// <returns></returns>
        Converter24VConsumer ICloneable<Converter24VConsumer>.Clone()
        {
            // A with-expression with no changes calls the copy constructor above, so it produces a
            // shallow copy.
            return this with { };
        }

        /// <summary>
        /// Need to override equals because the generated record class doesn't ignore double's imprecision.
        /// Ignoring it causes the dimensioning results to never match up because the cached object has slightly
        /// different data than the currently built one.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Converter24VConsumer other)
        {
            // OrderNumber and Name are compared exactly, while OwnConsumption is compared within
            // the Double.IsEqual tolerance.
            return other is not null
                   && Id == other.Id
                   && OrderNumber == other.OrderNumber
                   && Name == other.Name
                   && Double.IsEqual(OwnConsumption, other.OwnConsumption);
        }

        /// <summary>
        /// Pairs up with the above implementation of Equals.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash leaves out OwnConsumption, since Equals compares it with a tolerance.
            return HashCode.Combine(Id, Name, OrderNumber);
        }
    }
}

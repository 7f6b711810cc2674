/*
 * Carries four optional numbers: total inertia, total mass, ComRadius and ComAngle. Equality
 * compares each pair through Compare.Double.IsEqual rather than with ==.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor
{
    public sealed class CenterOfMassAndInertia : IEquatable<CenterOfMassAndInertia>
    {
        public double? TotalInertia { get; set; }
        
        public double? TotalMass { get; set; }
        public double? ComRadius { get; set; }
        public double? ComAngle { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as CenterOfMassAndInertia);
        }
        
        /// <summary>
        /// Compare.Double.IsEqual receives the nullable values directly, so how a null pairs with a
        /// number, or with another null, is decided by that method.
        /// </summary>
        public bool Equals(CenterOfMassAndInertia other)
        {
            return other != null &&
                   Compare.Double.IsEqual(TotalInertia, other.TotalInertia) &&
                   Compare.Double.IsEqual(TotalMass, other.TotalMass) &&
                   Compare.Double.IsEqual(ComRadius, other.ComRadius) &&
                   Compare.Double.IsEqual(ComAngle, other.ComAngle);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(TotalInertia, TotalMass, ComRadius, ComAngle);
        }
    }
}

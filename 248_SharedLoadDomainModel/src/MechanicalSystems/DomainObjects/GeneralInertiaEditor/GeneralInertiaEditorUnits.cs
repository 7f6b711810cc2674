/*
 * Records the unit each value of the general inertia editor is expressed in, as seven UnitId
 * properties whose names line up with the seven NullablePinnableDouble values of
 * GeneralInertiaData. The constructor sets SI defaults, and Equals and GetHashCode cover all seven
 * ids.
 */
using System;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor
{
    [Serializable]       
    public sealed class GeneralInertiaEditorUnits : IEquatable<GeneralInertiaEditorUnits>
    {
        public UnitId OwnInertiaUnitId      { get; set; }
        public UnitId MassUnitId            { get; set; }  
        public UnitId OuterRadiusUnitId     { get; set; }
        public UnitId InnerRadiusUnitId     { get; set; }
        public UnitId LengthUnitId          { get; set; }
        public UnitId WidthUnitId           { get; set; }
        public UnitId MassMissingUnitId     { get; set; }

        /// <summary>
        /// Defaults are kilogram square meter for own inertia, kilogram for both masses and meter
        /// for all four lengths.
        /// </summary>
        public GeneralInertiaEditorUnits()
        {
            OwnInertiaUnitId    = UnitId.Kilogramm_SquareMeter;
            MassUnitId          = UnitId.Kilogramm;
            OuterRadiusUnitId   = UnitId.Meter;
            InnerRadiusUnitId   = UnitId.Meter;
            LengthUnitId        = UnitId.Meter;
            WidthUnitId         = UnitId.Meter;
            MassMissingUnitId   = UnitId.Kilogramm;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GeneralInertiaEditorUnits);
        }

        /// <summary>
        /// Each id is compared with == against the same id of other. An object of another type
        /// passed to Equals(object) becomes null through the cast, so the result is false.
        /// </summary>
        public bool Equals(GeneralInertiaEditorUnits other)
        {
            return other != null &&
                   OwnInertiaUnitId == other.OwnInertiaUnitId &&
                   MassUnitId == other.MassUnitId &&
                   OuterRadiusUnitId == other.OuterRadiusUnitId &&
                   InnerRadiusUnitId == other.InnerRadiusUnitId &&
                   LengthUnitId == other.LengthUnitId &&
                   WidthUnitId == other.WidthUnitId &&
                   MassMissingUnitId == other.MassMissingUnitId;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(OwnInertiaUnitId, MassUnitId, OuterRadiusUnitId, InnerRadiusUnitId, LengthUnitId, WidthUnitId, MassMissingUnitId);
        }
    }
}

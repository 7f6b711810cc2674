/*
 * Holds the outcome of an object-data calculation: the computed objects plus four nullable totals.
 * Clone copies the totals by value and rebuilds the object list through CloneList.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using System.Collections.Generic;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData
{
    public class CalculateObjectDataResult : ICloneable<CalculateObjectDataResult>
    {
        public List<ObjectData> ResultObjects { get; set; } = [];
        /// <summary>
        /// The four totals stay null unless the calculating service copies them in, which it does
        /// only when every object is valid.
        /// </summary>
        public double? TotalInertia { get; set; } = null;
        public double? TotalMass { get; set; } = null;
        public double? CenterOfMassRadius { get; set; } = null;
        public double? CenterOfMassAngle { get; set; } = null;

        public CalculateObjectDataResult Clone()
        {
            return new CalculateObjectDataResult
            {
                TotalInertia = TotalInertia,
                TotalMass = TotalMass,
                CenterOfMassRadius = CenterOfMassRadius,
                CenterOfMassAngle = CenterOfMassAngle,
                ResultObjects = ResultObjects.CloneList(),
            };
        }
    }
}

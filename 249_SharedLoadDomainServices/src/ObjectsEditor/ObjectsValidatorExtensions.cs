/*
 * Gives a single pass/fail check across all the pinnable values of an ObjectData.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Shared.Load.DomainServices.ObjectsEditor
{
    public static class ObjectsValidatorExtensions
    {
        /// <summary>
        /// True only when all twelve listed fields report IsValid; one invalid field makes the
        /// whole object invalid.
        /// </summary>
        public static bool AllValid(this ObjectData obj)
        {
            return obj.Angle.IsValid 
                && obj.InnerRadius.IsValid 
                && obj.Length.IsValid
                && obj.Mass.IsValid 
                && obj.MassOfMissing.IsValid 
                && obj.OuterRadius.IsValid 
                && obj.OwnInertia.IsValid
                && obj.ParalellInertia.IsValid
                && obj.Radius.IsValid
                && obj.Width.IsValid
                && obj.Height.IsValid
                && obj.Density.IsValid;
        }
    }

}

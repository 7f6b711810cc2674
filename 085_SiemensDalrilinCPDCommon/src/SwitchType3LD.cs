/*
 * Switch types for 3LD devices, translated with the Description_ prefix. None and every member
 * from the molded encapsulations onward carry NotRequiresTranslation, so only three names are
 * translated.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    using System.ComponentModel.DataAnnotations;

    [TranslatedEnum(Prefix = "Description_")]
    public enum SwitchType3LD
    {
        [NotRequiresTranslation]
        None,
        FloorMountingDoorCoupling,
        FrontMounted,
        FloorMountingDirectDrive,
        [NotRequiresTranslation]
        MoldedPlasticEncapsulationForMetricCableGland,
        [NotRequiresTranslation]
        MoldedPlasticEncapsulationForPGCableGland,
        [NotRequiresTranslation]
        MoldedPlasticEncapsulationForInchCableGland,
        [NotRequiresTranslation]
        DistributionBoard,
        [NotRequiresTranslation]
        ScrewFixing
    }
}

/*
 * Device kinds are numbered in blocks: breakers from 100, fuses from 200, 3RV from 300 and the
 * RCBO at 400. The first three kinds follow None as 1 to 3.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum]
    public enum ShortCircuitProtectionDeviceType
    {
        None,

        MotorStarterProtector_3RV20,
        MotorStarterProtector_3VA,
        SystemProtector_3VA,
        [NotRequiresTranslation]
        CircuitBreaker_3RV23 = 100,
        [NotRequiresTranslation]
        StarterCombinationProtector_3VA = 101,
        MiniatureCircuitBreaker_5SY = 102,

        [NotRequiresTranslation]
        Fuse_gG = 200,
        [NotRequiresTranslation]
        Fuse_aM = 201,
        [NotRequiresTranslation]
        Fuse_BS88 = 202,
        Fuse_3NA = 203,

        [NotRequiresTranslation]
        CircuitBreaker_3RV = 300,

        [NotRequiresTranslation]
        TransformerProtection_3RV = 301,

        RCBO_5SU1_5SV1 = 400,

        // Names that the single-line diagram (092) uses; added after the existing ones.
        VL3Without7Pole,
        /// <summary>
        /// Numbering continues from RCBO_5SU1_5SV1 = 400: VL3Without7Pole is 401, Infeed 402 and
        /// ExternalFuse 403.
        /// </summary>
        Infeed,
        ExternalFuse,
    }
}

/*
 * Holds the fixed list of descriptors for the UL master table and passes it to
 * PmdDescrCollectionBase through the constructor. The static import of MasterTableUl lets each
 * entry be written by its bare name. The list is built once when the type initializes, and every
 * instance passes that same list object to the base.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.MasterTableUl;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    class PmdMasterTableUlDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Static field initializers run before any instance constructor, so m_PmdDescrs is already
        /// filled when this passes it to the base, even though the field is declared below.
        /// </summary>
        public PmdMasterTableUlDescrCollection() : base(m_PmdDescrs) { }

        /// <summary>
        /// The entries include the breaker, contactor and overload-relay regex fields, certificate
        /// and SIOS-link fields for each device, and comment text in seven languages. An entry
        /// added to MasterTableUl but left out here is not part of this collection.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
        new List<PmdDescr>
        {
            MasterTableUl_AWG,
  			MasterTableUl_CertificateAccessories,
			MasterTableUl_CertificateBreaker1,
			MasterTableUl_CertificateBreaker2,
			MasterTableUl_CertificateContactor,
			MasterTableUl_CertificateOverloadRelay,
			MasterTableUl_CircuitBreakerRegex,
			MasterTableUl_CommentDe,
			MasterTableUl_CommentEn,
			MasterTableUl_CommentEs,
			MasterTableUl_CommentFr,
			MasterTableUl_CommentIt,
			MasterTableUl_CommentRu,
			MasterTableUl_CommentZh,
			MasterTableUl_ConstructionType,
			MasterTableUl_ContactorRegex,
			MasterTableUl_CoordinationType,
			MasterTableUl_CurrentFla,
			MasterTableUl_CurrentFlc,
			MasterTableUl_CurrentLRC,
			MasterTableUl_FLC_For_1M_2M_577,
			MasterTableUl_FLC_For_1S_333,
			MasterTableUl_FuseCCRatedCurrent,
			MasterTableUl_FuseJRatedCurrent,
			MasterTableUl_FuseK5RatedCurrent,
			MasterTableUl_FuseLRatedCurrent,
			MasterTableUl_FuseRK1RatedCurrent,
			MasterTableUl_FuseRK5RatedCurrent,
			MasterTableUl_Installation,
			MasterTableUl_LineDeltaContactorRegex,
			MasterTableUl_LoadType,
			MasterTableUl_LowerCurrentMCB_C,
			MasterTableUl_LRC_For_1M_2M_577,
			MasterTableUl_LRC_For_1S_333,
			MasterTableUl_OverloadLowerCurrentMCB,
			MasterTableUl_OverloadLowerCurrentOLR,
			MasterTableUl_OverloadRangeMCB,
			MasterTableUl_OverloadRangeOLR,
			MasterTableUl_OverloadRelayRegex,
			MasterTableUl_OverloadUpperCurrentMCB,
			MasterTableUl_OverloadUpperCurrentOLR,
			MasterTableUl_Power,
			MasterTableUl_RangeMCB_C,
			MasterTableUl_ShortCircuitRating,
			MasterTableUl_ShortCircuitRatingFused,
			MasterTableUl_SIOSLinkAccessories,
			MasterTableUl_SIOSLinkBreaker1,
			MasterTableUl_SIOSLinkBreaker2,
			MasterTableUl_SIOSLinkContactor,
			MasterTableUl_SIOSLinkOverloadRelay,
			MasterTableUl_StandardShortCircuitRating,
			MasterTableUl_StartClass,
			MasterTableUl_UlMainCircuitVoltage,
			MasterTableUl_UpperCurrentMCB_C,
			MasterTableUl_Voltage,
			MasterTableUl_WyeContactorRegex
        };
    }
}

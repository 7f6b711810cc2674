/*
 * Holds the option identifiers of a software configuration as dotted string constants, grouped
 * into three nested structs, plus one lookup table built from those same constants. IdMapping uses
 * the constant texts as keys and pairs each with an opaque id that must be kept exactly as
 * written. Data flows one way: code that holds a selected identifier looks it up in IdMapping to
 * get the paired id. There are no methods and no mutable state; the table is built once, during
 * static initialization of SoftwareConstants.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;

/// <summary>
/// A struct with only static members and nested types, so an instance, even a default one, carries
/// no data and serves only as a container.
/// </summary>
public struct SoftwareConstants
{
    #region Mapping for TST-files
    /// <summary>
    /// The collection initializer calls Add for each pair, so two keys with equal text, even from
    /// different nested structs, throw during static initialization, which surfaces as a
    /// TypeInitializationException on first use of the type. Keys use the default string comparer,
    /// which is ordinal and case-sensitive, so a lookup must match every character. Not every
    /// constant below has an entry: Step7.V54, Step7.Combo2023V18 and Step7Safety.BasicOld are
    /// absent, so the indexer throws KeyNotFoundException for them while TryGetValue returns false.
    /// </summary>
    public static readonly IReadOnlyDictionary<string, string> IdMapping = new Dictionary<string, string>
    {
        { Step7.TiaPortal, "e12ce86fd6744c9daa0ea85a3c91a574" },
        { Step7.Combo, "3aecb4df608a47a29b0b45f2af100fae" },
        { Step7.V5, "16335c473f0b46d5b629f520e0ccf5e0" },
        { Step7.V5Professional, "bf62a6f55b474a4e8e7078c3a0d256c6" },
        { Step7.V5Standard, "17ac16e4b68744c9b66ac9ebe046e8c6" },
        { Step7.V5StandardV57, "56374323edf64bba822c02de9ae6c2c7" },
        { Step7.V5ProfessionalSRx, "b713c7aa46f54ff2bdbdb7d1cc04e75a" },
        { Step7.TiaPortalProfessional, "d49a8b70c7d744e78b4268bbc536edae" },
        { Step7.TiaPortalBasic, "48dc1039ccc04d7398fcc802e5cecf67" },
        { Step7.Combo2010V13, "e87edac2594344bc86469b899f270f39" },
        { Step7.Combo2010V1112, "374d3408315e4f5781a73791b6b6f4ea" },
        { Step7.TiaPortalProCurrentVersion, "b3822a5f50b246a1998ac44388378d72" },
        { Step7.TiaPortalBasicCurrentVersion, "3c7a6fde89dd44008b28277b6f1f9070" },
        { Step7.TiaPortalProOldVersion, "17db4724872b4180b9a01e2acec7cd6e" },
        { Step7.TiaPortalBasicOldVersion, "90ac289cd314474781cb858cfe1125b0" },
        { Step7.TiaPortalBasicVersion105, "1JotWG5NQNiDfCfj" },
        { Step7.UpgradeDownload, "a10ed22b05084c298d9e5aa6100c2f3b" },
        { Step7.UpgradeDvd, "7c97fd3726174701b475f0d7dbe86bfb" },
        { Step7.NewDownload, "68df9debfd82468990808c8efb3a47e2" },
        { Step7.NewDvd, "d217e6d483064707a56a2a52795f8e0d" },
        { Step7.NoSusV5, "f33b62372b2445a6bbdca0718a98c6c2" },
        { Step7.NoSus, "410d685f4b414b92a72066b42677a5d9" },
        { Step7.UpgradeLicenseCount, "01e36be3c2844c3c9dc08a39571b24aa" },
        { Step7.NewLicenseCount, "a7ccf57f1ceb4d1cae4db9a5ce0ee44b" },
        { Step7.S71200, "97ac701f35fe45a9be57198492884a53" },
        { Step7.S71500, "ac9fc79cc1a140d2b5205b832f1467bf" },
        { Step7.S7300, "0a4a577707be49fabce148075a6be36a" },
        { Step7.S7400, "2cb55f02c2f74a3d89907a9b11b15f69" },
        { Step7.S7SoftwareController, "ada53ae0a7b040d3b209fec03deacf7f" },
        { Step7.UpgradeSoftware, "e9e5a3e6545c4f8a9cd89d6e8bd23d94" },
        { Step7.NewSoftware, "8941d7ca558745a190224637ae5676b3" },
        { Step7.WithoutFailsafe, "fee214a15a114eb0adaa9fda33f620cd" },
        { Step7.ConfigureStep7, "00887ee544a24c58b5788a6eb8f44dac" },
        { Step7.WithFailsafe, "a97e166af5684787ba7f8ed649723605" },
        { Step7.YesSus, "c6439c3392304d91b741096ec3293c1c" },
        { Step7Safety.UpgradeSoftware, "e7bf9d2191104c9eb09053a9fca99e06" },
        { Step7Safety.NewSoftware, "911e6c4ece0a4bdcba8c7862480a0b9c" },
        { Step7Safety.AdvancedOld, "f72f807e04d1464b99a529be78c6565a" },
        { Step7Safety.Old_1500, "cae8a311601a46b69aa81bb029724060" },
        { Step7Safety.NotDistributed_1200, "b3007c90dc3b4d428244ffc7845ee568" },
        { Step7Safety.NotDistributed_1500, "4e64386a6ca84c64b46f43f04171ce93" },
        { Step7Safety.V54, "b3c4ab12bb994efeaed9b2a22bd2aa04" },
        { Step7Safety.LicenseCount, "f61d0690b7b94b8b8316680616ef644e" },
        { Step7Safety.Download, "38e93b50d4e24faeb9021851ca7013e1" },
        { Step7Safety.Dvd, "af9788573cb84abb969955e0783a32c2" },
        { Step7Safety.NoSus, "f4fd0d3e63fa470d8a204070b2bd9205" },
        { WinCc.BasicPanel, "a82a6c9e151d4652bb00f13d4d492f40" },
        { WinCc.BasicPanel2Nd, "436a74da3112437fbd24cc54471da58c" },
        { WinCc.ComfortPanel, "1765b85c073d453bb737afe752ad54c8" },
        { WinCc.MobilePanel2Nd, "fb02093a855c4f44aa1e3a3e7a62cdd3" },
        { WinCc.SelectEngineeringSystem, "a2a5b3b4ccc2473a9af3b48c2d82508a" },
        { WinCc.UpgradeSoftware, "4ee910f4adbb48e583d5006096ae7a7d" },
        { WinCc.NewSoftware, "a36276f8152b47c98885a6fdc33b8c83" },
        { WinCc.WinCcFlexible, "7787ce9615e9407ebf6ea935090e1185" },
        { WinCc.WinCcTia, "0248f23026dd44309c00e9346eba3f23" },
        { WinCc.VersionPre2008, "c27680f2fa6f4efaa1736602d20131a9" },
        { WinCc.Version2008, "bcde62ee685f4db69c39fdc2f4c3cf4a" },
        { WinCc.FlexibleCompact, "b0a03963759d44a0b3b595ec705383ab" },
        { WinCc.FlexibleStandard, "fedf71a9e24b4cc29917dcb8cc25e930" },
        { WinCc.FlexibleAdvanced, "adbf508acd87457fba35ba69493e2cdd" },
        { WinCc.VersionV11V19, "df2c01e7237747d092b872cb1b9a5c26" },
        { WinCc.VersionV20, "d5fd5b0b33524efbb2f8f8837752c401" },
        { WinCc.TiaBasic, "383ea1460f3a4fdab913a71bfb9822df" },
        { WinCc.TiaComfort, "e0629bad86ce482b8ef0449f2be5fa0f" },
        { WinCc.TiaAdvanced, "02bec12eaab040d9bbf19a8a09ed72c3" },
        { WinCc.TiaProfessional512, "da4171e109de4900aac7cead7c848cdd" },
        { WinCc.TiaProfessional4096, "010c4b2427a64e7eaf07fe3fd16887b3" },
        { WinCc.TiaProfessionalMax, "3e433692b03e4f2bb08a10248fa94865" },
        { WinCc.NewDownload, "3e94c83e6e5c42eda6a7132755da694b" },
        { WinCc.NewDvd, "debb676ef76b4ca8a943ab6121814458" },
        { WinCc.NewLicenseCount, "7547d12b66e84385b60e405ec6cc3639" },
        { WinCc.UpgradeDownload, "c185dd724ed5426baaa5f3180012a5b9" },
        { WinCc.UpgradeDvd, "31a1503e18364524b03f9b2e3d071c3f" },
        { WinCc.UpgradeLicenseCount, "ef996390eabb43bd98cb8f577b91bb8c" },
        { WinCc.NoSus, "35087bf915fc4fd5913b0c0053383243" },
        { WinCc.Pcscada, "xeERLGn3NSjevHf6" },
        { WinCc.V13_OrderAsPackageWithIpc, "HyEfYQNk4QNfoBmj" },
        { WinCc.V17_OrderAsPackageWithIpc, "vfCyRXjxdEb7MvPl" },
        { WinCc.V73_OrderAsPackageWithIpc, "NLGQG45HGWPlkCOo" }
    };
    #endregion Mapping for TST-files
    #region Step7/Software Ids
    /// <summary>
    /// Members are const, so their text is copied into calling code at compile time. After changing
    /// a value, every dependent assembly must be recompiled, or it keeps the old text and its
    /// lookups in IdMapping miss.
    /// </summary>
    public struct Step7
    {
        /// <summary>
        /// UpgradeSoftware and NewSoftware share every segment but the last, so they are two
        /// choices of one group. A test on the shared prefix alone cannot tell them apart.
        /// </summary>
        public const string UpgradeSoftware = "ConfigurationWizard.Software.STEP7V20.STEP7V20.STEP7vorhanden.vorhanden";
        public const string NewSoftware = "ConfigurationWizard.Software.STEP7V20.STEP7V20.STEP7vorhanden.nichtvorhanden";
        /// <summary>
        /// TiaPortal, Combo and V5 are choices in one group. Their follow-up choices sit in groups
        /// whose segment ends with the chosen type, as with UrsprungsSWTypSTEP7V5 for
        /// V5Professional.
        /// </summary>
        public const string TiaPortal = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7TIA";
        public const string Combo = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7Combo";
        public const string V5 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7V5";
        public const string V5Professional = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V5Professional";
        public const string V5Standard = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V5Standard";
        public const string V5StandardV57 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V57Standard";
        public const string V5ProfessionalSRx = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V5Professional21";
        /// <summary>
        /// V52006, V5455 and V54 carry STEP7V14 or STEP7V15 instead of STEP7V20, and none of the
        /// three has an IdMapping entry. Ids therefore cannot be built from a template; match whole
        /// strings.
        /// </summary>
        public const string V52006 = "ConfigurationWizard.Software.STEP7V14.UpgradeES.UrsprungsSWVersionV5.LT_2006";
        public const string V5455 = "ConfigurationWizard.Software.STEP7V15.UpgradeES.UrsprungsSWVersionV5.V5455";
        public const string V54 = "ConfigurationWizard.Software.STEP7V15.UpgradeES.UrsprungsSWVersionV5.LT_V54";
        public const string Combo2010V13 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionCombo.V142017";
        public const string Combo2010V1112 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionCombo.V11V142010";
        /// <summary>
        /// Combo2023V18 has no IdMapping entry, unlike Combo2010V13 and Combo2010V1112.
        /// </summary>
        public const string Combo2023V18 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionCombo.V182021";
        public const string TiaPortalProfessional = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7TIA.STEP7Professional";
        public const string TiaPortalBasic = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7TIA.STEP7Basic";
        public const string TiaPortalProCurrentVersion = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.ProCurrent";
        public const string TiaPortalBasicCurrentVersion = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.BasicCurrent";
        public const string TiaPortalBasicOldVersion = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.BasicOld";
        public const string TiaPortalProOldVersion = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.ProOld";
        /// <summary>
        /// TiaPortalBasicVersion105 uses the STEP7V18 segment, while its neighbours use STEP7V20.
        /// It still has an IdMapping entry.
        /// </summary>
        public const string TiaPortalBasicVersion105 = "ConfigurationWizard.Software.STEP7V18.UpgradeES.UrsprungsSWVersionTIA.Basic105";
        /// <summary>
        /// Upgrade and new delivery ids differ in the group segment, not the last one.
        /// UpgradeDownload ends in UpgradeES.Lieferform.OSD and NewDownload ends in
        /// NeuES.Lieferform.OSD, so the final segment alone is ambiguous.
        /// </summary>
        public const string UpgradeDownload = "ConfigurationWizard.Software.STEP7V20.UpgradeES.Lieferform.OSD";
        public const string UpgradeDvd = "ConfigurationWizard.Software.STEP7V20.UpgradeES.Lieferform.DVD";
        public const string NewDownload = "ConfigurationWizard.Software.STEP7V20.NeuES.Lieferform.OSD";
        public const string NewDvd = "ConfigurationWizard.Software.STEP7V20.NeuES.Lieferform.DVD";
        /// <summary>
        /// NoSusV5 and YesSus share one group, while NoSus sits in a separate SUSES.Auswahl group.
        /// All three have IdMapping entries.
        /// </summary>
        public const string NoSusV5 = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionV5SUSvorhanden.NeinNUS";
        public const string NoSus = "ConfigurationWizard.Software.STEP7V20.SUSES.Auswahl.keinSUS";
        public const string YesSus = "ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionV5SUSvorhanden.JaSUS";
        /// <summary>
        /// The license-count ids end at the group name and carry no choice segment after it. This
        /// differs from most ids here.
        /// </summary>
        public const string UpgradeLicenseCount = "ConfigurationWizard.Software.STEP7V20.UpgradeES.AnzahlLizenzen";
        public const string NewLicenseCount = "ConfigurationWizard.Software.STEP7V20.NeuES.AnzahlLizenzen";
        /// <summary>
        /// ConfigureStep7, WithFailsafe and WithoutFailsafe start with PlantConfiguration rather
        /// than ConfigurationWizard. Code that filters on a prefix must accept both.
        /// </summary>
        public const string ConfigureStep7 = "PlantConfiguration.Software.STEP7V14.STEP7V14.AuswahlKonfiguration.STEP7";
        /// <summary>
        /// The four hardware CPU ids repeat the STEP7V13 segment. S7SoftwareController does not, so
        /// splitting on '.' gives it one segment fewer: Controller-1500 is the seventh segment of
        /// S71500, while Controller-1500SW is the sixth of S7SoftwareController. Positional parsing
        /// must not assume a fixed count.
        /// </summary>
        public const string S71200 = "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1200";
        public const string S71500 = "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-1500";
        public const string S7300 = "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-300";
        public const string S7400 = "ConfigurationWizard.Software.STEP7V13.STEP7V13.STEP7CPUTypauswahl.Controller-400";
        public const string S7SoftwareController = "ConfigurationWizard.Software.STEP7V13.STEP7CPUTypauswahl.Controller-1500SW";
        /// <summary>
        /// WithFailsafe and WithoutFailsafe differ only in their last segment. Both have IdMapping
        /// entries.
        /// </summary>
        public const string WithFailsafe = "PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA";
        public const string WithoutFailsafe = "PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN";
    }
    #endregion Step7/Software Ids

    #region Step7/Safety Software Ids
    /// <summary>
    /// Member names such as UpgradeSoftware, NewSoftware, NoSus and V54 also occur in Step7 or
    /// WinCc, but the texts differ. Each is a separate IdMapping key, and references must be
    /// qualified with the struct name.
    /// </summary>
    public struct Step7Safety
    {
        public const string UpgradeSoftware = "ConfigurationWizard.Software.STEP7V20.Safety.Safetyvorhanden.Ja";
        public const string NewSoftware = "ConfigurationWizard.Software.STEP7V20.Safety.Safetyvorhanden.Nein";
        /// <summary>
        /// AdvancedOld and BasicOld share one group, but only AdvancedOld has an IdMapping entry.
        /// </summary>
        public const string AdvancedOld = "ConfigurationWizard.Software.STEP7V20.Safety.UrpsrungsSWSafetyTyp1200.AdvancedOld";
        public const string BasicOld = "ConfigurationWizard.Software.STEP7V20.Safety.UrpsrungsSWSafetyTyp1200.BasicOld";
        /// <summary>
        /// The member name V20 does not appear in its text, which ends in AdvancedCurrent within a
        /// 1500 group. It has no IdMapping entry.
        /// </summary>
        public const string V20 = "ConfigurationWizard.Software.STEP7V20.Safety.UrpsrungsSWSafetyTyp1500.AdvancedCurrent";
        /// <summary>
        /// This group segment is spelled differently from the three lines above. Copy each id
        /// verbatim rather than deriving it from a sibling.
        /// </summary>
        public const string V54 = "ConfigurationWizard.Software.STEP7V20.Safety.UrsprungsSWSafety_1500.V54";
        public const string LicenseCount = "ConfigurationWizard.Software.STEP7V20.Safety.AnzahlLizenzenSafety";
        public const string Download = "ConfigurationWizard.Software.STEP7V20.Safety.Lieferform.OSD";
        public const string Dvd = "ConfigurationWizard.Software.STEP7V20.Safety.Lieferform.DVD";
        public const string NoSus = "ConfigurationWizard.Software.STEP7V20.Safety.SUSLieferform.keinSUS";
        /// <summary>
        /// These three use the PlantConfiguration prefix and a STEP7V13 segment. Each has an
        /// IdMapping entry.
        /// </summary>
        public const string NotDistributed_1200 = "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.SafetyType.NotDistributed1200";
        public const string NotDistributed_1500 = "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.SafetyType.NotDistributed1500";
        public const string Old_1500 = "PlantConfiguration.Software.STEP7V13.SafetyAdvanced.UrsprungsSWSafety.Old1500";
    }
    #endregion Step7Safety/Safety Software Ids

    #region WinCC/Software Ids
    /// <summary>
    /// Like Step7, every member is const and is inlined into callers, and each text is a separate
    /// IdMapping key.
    /// </summary>
    public struct WinCc
    {
        /// <summary>
        /// The four panel ids are choices of one group and differ only in the last segment. All of
        /// them are mapped.
        /// </summary>
        public const string BasicPanel = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.BasicPanels";
        public const string BasicPanel2Nd = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.BasicPanels2ndGen";
        public const string ComfortPanel = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.ComfortPanels";
        public const string MobilePanel2Nd = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCHMITypen.MobilePanels2ndGen";
        public const string SelectEngineeringSystem = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCESRTOptionen.ES";
        public const string UpgradeSoftware = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCvorhanden.vorhanden";
        public const string NewSoftware = "ConfigurationWizard.Software.WinCCV20.WinCCV20.WinCCvorhanden.nichtvorhanden";
        /// <summary>
        /// WinCcFlexible and WinCcTia choose the source type. The follow-up groups carry that type
        /// in their segment: UrsprungsSWWinCCflexibleVersion and Edition for one,
        /// UrsprungsSWWinCCTIAVersion and Edition for the other.
        /// </summary>
        public const string WinCcFlexible = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWTyp.WinCCflexible";
        public const string WinCcTia = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWTyp.WinCCTIA";
        /// <summary>
        /// VersionPre2008 and Version2008 differ only in the final segment, LT_2008 versus 2008.
        /// </summary>
        public const string VersionPre2008 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCflexibleVersion.LT_2008";
        public const string Version2008 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCflexibleVersion.2008";
        public const string FlexibleCompact = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCflexibleEdition.Compact";
        public const string FlexibleStandard = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCflexibleEdition.Standard";
        public const string FlexibleAdvanced = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCflexibleEdition.Advanced";
        /// <summary>
        /// VersionV11V19 and VersionV20 are choices in one group, and both are mapped.
        /// </summary>
        public const string VersionV11V19 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAVersion.V11V19";
        public const string VersionV20 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAVersion.V20";
        public const string TiaBasic = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Basic";
        public const string TiaComfort = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Comfort";
        public const string TiaAdvanced = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Advanced";
        /// <summary>
        /// Member names and final segments differ: TiaProfessional4096 ends in Professional4k.
        /// Neither can be derived from the other.
        /// </summary>
        public const string TiaProfessional512 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Professional512";
        public const string TiaProfessional4096 = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Professional4k";
        public const string TiaProfessionalMax = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.ProfessionalMax";
        /// <summary>
        /// New and upgrade entries differ in the group segment, ESNeu versus ESUpgrade, with
        /// matching final segments.
        /// </summary>
        public const string NewDownload = "ConfigurationWizard.Software.WinCCV20.ESNeu.Lieferform.OSD";
        public const string NewDvd = "ConfigurationWizard.Software.WinCCV20.ESNeu.Lieferform.DVD";
        public const string NewLicenseCount = "ConfigurationWizard.Software.WinCCV20.ESNeu.AnzahlLizenzen";
        public const string UpgradeDownload = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.Lieferform.OSD";
        public const string UpgradeDvd = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.Lieferform.DVD";
        public const string UpgradeLicenseCount = "ConfigurationWizard.Software.WinCCV20.ESUpgrade.AnzahlLizenzen";
        /// <summary>
        /// NoSus for WinCC lives in its own ESSUS group, separate from the Step7 and safety NoSus
        /// ids.
        /// </summary>
        public const string NoSus = "ConfigurationWizard.Software.WinCCV20.ESSUS.Auswahl.keinSUS";
        /// <summary>
        /// Pcscada has a shorter path with a WinCCV13 segment and no group or choice segment after
        /// it.
        /// </summary>
        public const string Pcscada = "ConfigurationWizard.Software.WinCCV13.Pcscada";
        /// <summary>
        /// These three have no ConfigurationWizard or PlantConfiguration prefix, only two segments
        /// each. They differ solely in the version segment, and each is mapped in IdMapping.
        /// </summary>
        public const string V13_OrderAsPackageWithIpc = "WinCCV13.OrderAsPackageWithIpc";
        public const string V17_OrderAsPackageWithIpc = "WinCCV17.OrderAsPackageWithIpc";
        public const string V73_OrderAsPackageWithIpc = "WinCCV73.OrderAsPackageWithIpc";
    }
    #endregion WinCC/Software Ids
}

/*
 * Compile-time setting names, event keys, text ids and numbered statistics event kinds shared
 * across the business layer. Nothing here holds state: every member is a const string or an enum
 * member, fixed at compile time. Top-level constants and the static classes nested in
 * ApplicationProperties (Admin, Path, ReleaseManagement, Server, Url, View) hold setting names,
 * and several values equal names of IConfiguration properties, whose indexer takes a setting name.
 * EventParameters and EventValues hold key and value strings, and SharingTextIds holds text ids.
 * StatisticsEventIds numbers event kinds; members up to 95 and from 666 on carry
 * DescriptionAttribute labels.
 */
using System;
using System.ComponentModel;

namespace Cyravex.Business
{
  /// <summary>
  /// Static, so it cannot be instantiated; members are reached by qualified name, for example
  /// GlobalConstants.ApplicationProperties.Path.GraphicsPath.
  /// </summary>
  public static class GlobalConstants
  {
    /// <summary>
    /// Const values are copied into each calling assembly at compile time, so a changed value
    /// reaches another assembly only after that assembly is rebuilt. The key actually used is the
    /// short string "did", not the member name.
    /// </summary>
    public const string DeviceId = "did";
    /// <summary>
    /// Anything matching on this key sees only "ppd": renaming the member changes no key, but
    /// changing the string does.
    /// </summary>
    public const string PrivacyPolicyDeclined = "ppd";
    /// <summary>
    /// The value is upper-case "SSOCRED". Default .NET string equality is ordinal and
    /// case-sensitive, so "SsoCred" would be a different key.
    /// </summary>
    public const string SsoCred = "SSOCRED";
    public const string SsoWhatEver = "SSO_WhatEver";

    // PKN
    public const string PknAuthClientId = "PknAuthClientId";
    /// <summary>
    /// This is only a setting name and holds no credential. It sits at top level beside
    /// PknAuthClientId, not under ApplicationProperties.Url with the other Pkn keys, so its
    /// qualified name is GlobalConstants.PknAuthSecret.
    /// </summary>
    public const string PknAuthSecret   = "PknAuthSecret";

    /// <summary>
    /// Each nested static class only groups constants. The grouping changes the qualified member
    /// name, never the string value a lookup receives.
    /// </summary>
    public static class ApplicationProperties
    {
      /// <summary>
      /// The value matches the IConfiguration.ActualEditionFilePath property name. This key sits
      /// directly in ApplicationProperties, while WebEditionFilePath sits in Path.
      /// </summary>
      public const string ActualEditionFilePath = "ActualEditionFilePath";

      public static class Admin
      {
        /// <summary>
        /// These are two distinct setting names, so an exact-string lookup with one never returns
        /// the entry of the other.
        /// </summary>
        public const string AdminUsersCyravex = "AdminUsersCyravex";
        public const string AdminUsers = "AdminUsers";
      }

      public static class Path
      {
        /// <summary>
        /// The key is "DataPath", not "DataFolderPath". The IConfiguration property is named
        /// DataFolderPath, but a settings lookup with this constant asks for "DataPath".
        /// </summary>
        public const string DataFolderPath = "DataPath";

        
        /// <summary>
        /// This key is separate from BreakingNewsFile further down; IConfiguration has a property
        /// only for BreakingNewsFile.
        /// </summary>
        public const string BreakingNewsPath = "BreakingNewsPath";

        public const string UrlMappingPath = "UrlMappingPath";

        public const string IsTrackingTransferDesktopProjectEnabledPath = "IsTrackingTransferDesktopProjectEnabledPath";

        /// <summary>
        /// GraphicsPath, ExportGraphicsPath, NetworkGraphicsPath and ExtractedGraphicsPath each
        /// have a same-named IConfiguration property. AdvancedSearchMallExportStatisticsPath has
        /// none.
        /// </summary>
        public const string GraphicsPath = "GraphicsPath";

        public const string ExportGraphicsPath = "ExportGraphicsPath";

        public const string NetworkGraphicsPath = "NetworkGraphicsPath";

        public const string ExtractedGraphicsPath = "ExtractedGraphicsPath";
        public const string AdvancedSearchMallExportStatisticsPath = "AdvancedSearchMallExportStatisticsPath";

        public const string UploadFileTempPath = "UploadFileTempPath";

        /// <summary>
        /// LogFilePath and IpcCapdFile match IConfiguration property names. UploadFileTempPath
        /// above does not.
        /// </summary>
        public const string LogFilePath = "LogFilePath";

        public const string IpcCapdFile = "IpcCapdFile";

        /// <summary>
        /// The value drops the Path suffix, so the key is "CsrfWhiteList".
        /// </summary>
        public const string CsrfWhiteListPath = "CsrfWhiteList";

        public const string ExportPath = "ExportPath";

        public const string StatisticOutputPath = "StatisticOutputPath";

        /// <summary>
        /// The value carries a numeric prefix that the member name lacks, so the key is
        /// "12000_SharedContentPath", while the IConfiguration property is just SharedContentPath.
        /// </summary>
        public const string SharedContentPath = "12000_SharedContentPath";

        public const string VirtualDirectoryFilesPath = "VirtualDirectoryFilesPath";

        public const string StatisticPricesPath = "StatisticPricesPath";

    /// <summary>
    /// The entries from here to QuadatoExportApiProductionDomain are indented differently but still
    /// belong to Path.
    /// </summary>
    public const string VirtualDirectoryRootPath = "VirtualDirectoryRootPath";

    /// <summary>
    /// MediaInformationsFile and MediaInformationsPath are separate keys, and each has a same-named
    /// IConfiguration property.
    /// </summary>
    public const string MediaInformationsFile = "MediaInformationsFile";

    public const string MediaInformationsPath = "MediaInformationsPath";

    public const string BreakingNewsFile = "BreakingNewsFile";

    public const string ProjectsOutputPath = "ProjectsOutputPath";

    /// <summary>
    /// This key and QuadatoExportApiProductionPath below match two IConfiguration properties of
    /// those names.
    /// </summary>
    public const string QuadatoExportApiProductionDomain = "QuadatoExportApiProductionDomain";

        public const string QuadatoExportApiProductionPath = "QuadatoExportApiProductionPath";

        /// <summary>
        /// No IConfiguration property carries this name or WebEditionFilePath, so IConfiguration
        /// reaches them only through its string indexer.
        /// </summary>
        public const string UpdateSystemPath = "UpdateSystemPath";

        public const string WebEditionFilePath = "WebEditionFilePath";
      }

      /// <summary>
      /// None of these names has a matching IConfiguration property, so IConfiguration's string
      /// indexer is the only route to them there.
      /// </summary>
      public static class ReleaseManagement
      {
        public const string ReleasesArchive = "ReleasesArchive";

        public const string ReleasesDownloads = "ReleasesDownloads";

        public const string TstReleaseAppName = "TstReleaseAppName";

        public const string TstUpdaterReleaseAppName = "TstUpdaterReleaseAppName";

        /// <summary>
        /// This is only the key. Read through IConfiguration's indexer the value arrives as a
        /// string and must be parsed, as MalwareScanApiMaxFileSizeInMB does with InvariantCulture.
        /// </summary>
        public const string MaxDeltaPackageAgeInDays = "MaxDeltaPackageAgeInDays";
        
      }
      /// <summary>
      /// TargetServer, OriginalRemoteNet, ConnectionCode and DynamicTstCloudUrl have same-named
      /// IConfiguration properties; the other keys here do not.
      /// </summary>
      public static class Server
      {
        public const string Environment = "Environment";

        public const string DebugMallLogoutUrl = "DebugMallLogoutUrl";

        public const string TargetServer = "TargetServer";

        public const string IsLoggedOnToSiemensMallHeaderField = "IsLoggedOnToSiemensMallHeaderField";

        public const string OriginalRemoteNet = "OriginalRemoteNet";

        public const string LogAuthCode = "LogAuthCode";

        public const string UseMinifiedWebFiles = "UseMinifiedWebFiles";

        public const string MallLoginAccountIds = "MallLoginAccountIds";

        public const string MallLogoutUrl = "MallLogoutUrl";

        public const string ConnectionCode = "ConnectionCode";

        public const string DynamicTstCloudUrl = "DynamicTstCloudUrl";
      }

      /// <summary>
      /// Pkn endpoint and timing keys live here, but the Pkn client id and secret key names are
      /// top-level GlobalConstants members.
      /// </summary>
      public static class Url
      {
        public const string ShortApplicationUrl = "ShortApplicationUrl";

        public const string LogoutUrl = "LogoutUrl";

        public const string PknBaseUrl = "PknBaseUrl";

        public const string PknAuthUrl = "PknAuthUrl";

        /// <summary>
        /// Both timing keys are strings like every other key; read through the indexer, the number
        /// needs culture-invariant parsing so that locale separators do not change it.
        /// </summary>
        public const string PknHealthCheckIntervalInMilliseconds = "PknHealthCheckIntervalInMilliseconds";

        public const string PknTimeoutInMilliseconds = "PknTimeoutInMilliseconds";
      }

      public static class View
      {
        /// <summary>
        /// This group holds a single key.
        /// </summary>
        public const string StartViewContent = "StartViewContent";
      }
    }
    /// <summary>
    /// A struct with only constants has no instance fields, so an instance carries no data and
    /// members are used through the type name.
    /// </summary>
    public struct EventParameters
    {
      public const string DeviceTypeId = "DeviceTypeId";
      public const string EghEditionName = "EghEditionName";
      public const string Id = "Id";
      public const string Ids = "Ids";
      public const string ImportEngineeringProject = "ImportEngineeringProject";
      public const string Index = "Index";
      public const string Landscape = "Landscape";
      public const string Message = "Message";
      public const string Mlfb = "Mlfb";
      public const string Mlfbs = "Mlfbs";
      public const string Mode = "Mode";
      public const string NewVersion = "NewVersion";
      public const string OldVersion = "OldVersion";
      public const string EncryptedProject = "EncryptedProject";
      public const string Orientation = "Orientation";
      public const string Portrait = "Portrait";
      public const string Referrer = "Referrer";
      public const string Search = "Search";
      public const string SearchFilter = "SearchFilter";
      public const string SearchInput = "SearchInput";
      public const string SearchType = "SearchType";
      public const string Source = "Source";
      public const string Target = "Target";
      public const string TechnicalCompare = "TechnicalCompare";
      public const string TrackingTimeStamp = "TrackingTimeStamp";
      public const string Url = "Url";

      public const string ConnectionType = "ConnectionType";
      public const string Name = "Name";
      /// <summary>
      /// The value is lower-case "kmat", unlike its PascalCase neighbours, so a case-sensitive
      /// comparison treats "Kmat" as a different key.
      /// </summary>
      public const string Kmat = "kmat";
      public const string Node = "Node";
      public const string MallCartId = "MallCartId";
    }

    /// <summary>
    /// These are values rather than parameter names: Direct and Full are lower-case strings, while
    /// PortalView and ProjectView keep PascalCase.
    /// </summary>
    public struct EventValues
    {
      public const string PortalView = "PortalView";
      public const string ProjectView = "ProjectView";
      public const string Direct = "direct";
      public const string Full = "full";
    }

    /// <summary>
    /// Most ids are dotted under ShareProject, and each header id is its message id with ".Header"
    /// appended, for example "ShareProject.Receive.LinkExpired" and
    /// "ShareProject.Receive.LinkExpired.Header".
    /// </summary>
    public struct SharingTextIds
    {
      public const string SharedProjectPostfixName = "SGA.DefaultSolutionName.Shared";
      public const string ActivateTextId = "Solutions.ShareProject.Activate";
      public const string DeactivateTextId = "Solutions.ShareProject.Deactivate";
      public const string LinkInvalidTextId = "ShareProject.Receive.LinkInvalid";
      public const string LinkInvalidHeaderTextId = "ShareProject.Receive.LinkInvalid.Header";

      /// <summary>
      /// Unlike the other ids, this string repeats the member name including its TextId suffix.
      /// </summary>
      public const string CollaborativeObjectAddedButLockedTextId = "ShareProject.Receive.CollaborativeObjectAddedButLockedTextId";
        
      public const string InvalidPassword = "ShareProject.Receive.InvalidPassword";

      public const string InvalidPasswordHeader = "ShareProject.Receive.InvalidPassword.Header";

      public const string LinkExpired = "ShareProject.Receive.LinkExpired";

      public const string LinkExpiredHeader = "ShareProject.Receive.LinkExpired.Header";

      /// <summary>
      /// This id is not under ShareProject: it is "Locked.Solution".
      /// </summary>
      public const string LockedTextId = "Locked.Solution";
    }

    /// <summary>
    /// Int-backed enum with explicit numbers, so inserting or reordering members never shifts
    /// existing values. Where two names share one number they are the same value, and a cast such
    /// as (StatisticsEventIds)4 equals both OrderListExportCsv and OrderListCsv.
    /// </summary>
    public enum StatisticsEventIds
    {
      /// <summary>
      /// DescriptionAttribute is only metadata and does not affect the value. Code that reads it
      /// through reflection gets the label text, for example "Create - Device" for 1.
      /// </summary>
      [Description("Create - Device")]
      CreateDevice = 1,

      [Description("Create - Article")]
      CreateArticle = 2,

      [Description("Export - Mall")]
      ExportMall = 3,

      [Description("Export - Orderlist to CSV")]
      OrderListExportCsv = 4,

      [Description("Export - Orderlist to PDF")]
      OrderListExportPdf = 5,

      [Description("Export - Orderlist to Excel")]
      OrderListExportExcel = 6,

      [Description("Search - Term")]
      SearchTerm = 7,

      [Description("Select - Configuration")]
      SelectConfig = 8,

      [Description("Select - Limits")]
      SelectLimits = 9,

      [Description("Select - Orderlist")]
      SelectOrderList = 10,

      [Description("Select - Plant Configuration")]
      SelectPlantConfig = 11,

      [Description("Select - Device-Type Filter")]
      SelectDeviceTypeFilter = 12,

      [Description("Select - Slotlist")]
      SelectSlotlist = 13,

      [Description("Select - Articlelist")]
      SelectArticleList = 14,

      [Description("Select - Potential distribution")]
      SelectPotentialDistribution = 15,

      [Description("Select - Dc24 DC consumer view")]
      SelectDc24ConsumerView = 16,

      /// <summary>
      /// Obsolete makes any use of the member a compiler warning carrying the message, which names
      /// SelectExternalConfig (78). The value 17 itself stays defined, as do 18 and 61 below.
      /// </summary>
      [Obsolete("SelectExternalConfig")]
      [Description("Select - Sizer")]
      SelectSizer = 17,

      [Obsolete("SelectExternalConfig")]
      [Description("Select - Dt-Config")]
      SelectDtConfig = 18,

      [Description("Select - Import HW Config")]
      SelectImportHwConfig = 19,

      [Description("Select - Export HW Config")]
      SelectExportHwConfig = 20,

      [Description("Select - Import XML")]
      SelectXmlImport = 21,

      [Description("Select - Export XML")]
      SelectXmlExport = 22,

      [Description("Select - Network View")]
      SelectNetworkView = 23,

      [Description("Select - Topology view")]
      SelectTopologyView = 24,

      [Description("Select - PDF Documentation")]
      SelectPdfDocumentation = 25,

      [Description("Select - Print")]
      SelectPrint = 26,

      [Description("Select - EditionManager")]
      SelectEditionManager = 27,

      /// <summary>
      /// Numbering jumps from 27 to 30, so 28 and 29 are not defined members; Enum.IsDefined
      /// returns false for them.
      /// </summary>
      [Description("Save - Project in cloud")]
      SaveProjectInCloud = 30,

      [Description("Open - SIOS url")]
      OpenSiosUrl = 31,

      [Description("Execute - Version-Update")]
      ExecuteVersionUpdate = 32,

      [Description("GUI Click - New Device - Startpage")]
      GuiClickNewDeviceStart = 33,

      [Description("Select - New Device")]
      SelectNewDevice = 34,

      [Description("GUI Click - Login - Startpage")]
      GuiClickLoginStart = 35,

      [Description("GUI Click - Logout - Startpage")]
      GuiClickLogoutStart = 36,

      [Description("Select - Login")]
      SelectLogin = 37,

      [Description("Select - Logout")]
      SelectLogout = 38,

      [Description("Session - End")]
      SessionEnd = 39,

      [Description("Error")]
      Error = 40,

      [Description("Share - Start")]
      ShareStart = 41,

      [Description("Share - Receive")]
      ShareReceive = 42,

      [Description("Search - Click on result")]
      SearchClickOnResult = 43,

      [Description("Mobile - Orientation changed")]
      MobileOrientationChanged = 44,

      [Description("DeviceOrientation - Set inital")]
      DeviceOrientationSetInital = 45,

      [Description("Upload - Project")]
      UploadProject = 46,
      
      [Description("Download - Project")]
      DownloadProject = 47,

      [Description("Select - Compare")]
      SelectCompare = 48,

      [Description("InitalAppstart")]
      InitalAppstart = 49,

      [Description("Search - New Device - DeviceTypes")]
      SearchNewDeviceDeviceTypes = 50,

      [Description("Search - Select Module - Articles")]
      SearchSelectModuleArticles = 51,

      [Description("Search - Compare - Property")]
      SearchCompareProperty = 52,

      [Description("Plantconfiguration - Create Devices")]
      PlantconfigurationCreateDevices = 53,

      [Description("Plantconfiguration - Create Articles")]
      PlantconfigurationCreateArticles = 54,

      [Description("Download TST - From DeviceFamily")]
      DownloadTstFromDeviceFamily = 55,

      [Description("Download TST - From TST Compare Popup")]
      DownloadTstFromTstComparePopups = 56,

      [Description("Download TST - From Search")]
      DownloadTstFromSearch = 57,

      [Description("Select - TST Compare Popup")]
      SelectTstComparePopup = 58,

      [Description("Order - Directly")]
      OrderDirectly = 59,

      [Description("Download TST - From SizerTab")]
      DownloadTstFromSizerTab = 60,

      [Obsolete("SelectExternalConfig")]
      [Description("Select - 3VA configurator")]
      Select3VaConfig = 61,

      [Description("Check - Version-Update")]
      CheckVersionUpdate = 62,

      /// <summary>
      /// Obsolete with a text message rather than a member name. Using the member gives a compiler
      /// warning, while the value 63 stays defined.
      /// </summary>
      [Obsolete("Has been completely expanded with the version v2017.4.")]
      [Description("Select - Import from Simatic Selection Tool")]
      SelectSimaticSelectionToolImport = 63,

      [Description("Select - Import devices from tia file")]
      SelectDeviceImport = 64,

      [Description("Start - Open TSTcloud in Tst")]
      StartTstCloudInTst = 65,

      [Description("External configurator - Start")]
      ExternalConfigStart = 66,

      [Description("External configurator - Returns with valid values")]
      ExternalConfigReturn = 67,

      [Description("Select - export to CAx Manager")]
      SelectCaxExport = 68,

      [Description("Export - Orderlist to Mail")]
      OrderListExportMail = 69,

      [Description("Select - IPC Pro Panel Configurator")]
      SelectPanelControlConfigurator = 70,

      [Description("Change - Privacy Policy declined")]
      PrivacyPolicyDeclinedChanged = 71,

      [Description("Start - With KMAT value")]
      InitStartByKmat = 72,

      [Description("Start - Share Dialog")]
      OpenShareDialog = 73,

      [Description("Select - Dalrilin Overview")]
      SelectDalrilinOverview = 74,

      [Description("PriceRequestTimeout - Desktop")]
      PriceRequestTimeoutFromDesktop = 75,

      [Description("Update - Connection")]
      UpdateConnection = 76,

      [Description("Create - Software device and connect")]
      CreateSoftwareConnection = 77,

      [Description("Select - External configurator")]
      SelectExternalConfig = 78,

      [Description("Price Services - Response invalid/unknown articlenumber")]
      PriceResponseInvalidArticlenumber = 79,

      [Description("Select - Export AML")]
      ExportAml = 80,

      [Description("Select - Import AML")]
      ImportAml = 81,

      [Description("Select - Dalrilin Plant Configuration")]
      SelectDalrilinPlantConfig = 82,

      [Description("Select - IndustrialWlan System Configuration")]
      SelectIWlanPlantConfig = 83,

      [Description("Completed - Version-Update")]
      CompletedVersionUpdate = 84,

      [Description("Export - EGH")]
      ExportEgh = 85,

      [Description("Export - Specification-Texts")]
      OrderListExportSpecificationTexts = 86,

      [Description("Transfer - Desktop-Project")]
      TransferDesktopProject = 87,

      [Description("Create Device - Active Filters")]
      CreateDeviceActiveFilters = 88,

      [Description("Select - Sketches")]
      SelectSketches = 89,

      /// <summary>
      /// The attribute binds to the next member despite the blank line, so ExportSlotlist (90)
      /// carries "Export - Slotlist".
      /// </summary>
      [Description("Export - Slotlist")]
      
      ExportSlotlist = 90,

      [Description("Select - SmartAssistant")]
      SmartAssistant = 91,

      [Description("Select - Switch between portal and project view")]
      PortalProjectSwitch = 92,

      [Description("Select - Sidoor configurator")]
      SelectSidoorConfigurator = 93,

      [Description("Select - Sidoor overview")]
      SelectSidoorOverview = 94,

      [Description("Select - PSU configurator")]
      PsuConfigurator = 95,
      // Events that the program records and this list lacked (numbered on from the last user event).
      // The order-list exports named after their format are the same events as OrderListExport*.
      AccessoryPlanning = 96,
      /// <summary>
      /// From 96 through 167 no member carries a DescriptionAttribute, so reflection finds no label
      /// for these values.
      /// </summary>
      AddArticleEvent = 97,
      AddDeviceEvent = 98,
      AddSelectionOptionEvent = 99,
      AddToCart = 100,
      ArticleSelectorModule = 101,
      AsiPlantConfiguratorSelected = 102,
      AsiPlantConfiguratorSelectedTraversal = 103,
      AsiPlantConfiguratorSelectedTraversalWithoutIpc = 104,
      CaxPartslistExport = 105,
      ChangeSmartAssistantMode = 106,
      CheckLimits = 107,
      CheckQuick = 108,
      CloudCommandOverviewDalrilinSelected = 109,
      CloudOpenDirectCloud = 110,
      CloudSaveSelection = 111,
      CompareSearchBar = 112,
      ConfigWizardIssueShownInHistory = 113,
      ConnectedWithNetwork = 114,
      ConnectionChanged = 115,
      CreateDeviceCommand = 116,
      CreateEcadExportTask = 117,
      CreateMlfbFromAdvancedSearch = 118,
      CustomerSupportClicks = 119,
      DeviceImportFromLibrary = 120,
      DevicesCreated = 121,
      EcadExportLoginPopupLoginButtonClicked = 122,
      EcadOpenedSelectionToolLinear = 123,
      EcadOpenedSelectionToolTopologically = 124,
      EeoMlfbExported = 125,
      ExecuteUpdate = 126,
      ExportSolution = 127,
      ExportToEngineeringSystemRejected = 128,
      ExtendedExchangeOptionClickEvent401 = 129,
      ImportDevicePopupImport = 130,
      ImportSolution = 131,
      InformationEventNoTopicShown = 132,
      InformationEventPrintClicked = 133,
      InformationEventTopicShown = 134,
      InsertAvComponentInSolutionFromPickList = 135,
      ListPriceNotFound = 136,
      Locking = 137,
      Login = 138,
      OpenConfigurator = 139,
      OpenModuleSidoorConfigurator = 140,
      OpenModuleSidoorOverview = 141,
      OpenSmartFilter = 142,
      OpenUrl = 143,
      OpenedOrderList = 144,
      OrderListCAx = 145,
      OrderListOnlyIndustryShoppingCart = 146,
      OrderListOnlyTia = 147,
      OrderListSlotList = 148,
      PdfExportFinished = 149,
      PrintFinished = 150,
      /// <summary>
      /// PrivacyPolicyDecliend (151) and PrivacyPolicyDeclinedChanged (71) are separate numbers, so
      /// a stored 151 never equals 71.
      /// </summary>
      PrivacyPolicyDecliend = 151,
      ProductEntry_Software_ConnectionAdded = 152,
      ProductSearch = 153,
      PypOpenedMikroSelectionTool = 154,
      RecordTstUpgradeRequestedInfo = 155,
      SelectionToolApplicationViewSwitch = 156,
      SelectionToolCatalogInfosPageSelected = 157,
      SelectionToolCompareComparerCloseWindow = 158,
      SelectionToolCompareComparerSearch = 159,
      ShowShareProjectDialog = 160,
      SizerConfiguratorCall = 161,
      SizerConfiguratorReturn = 162,
      SmartComponentSearchUsed = 163,
      TabOpened_PotentialDistribution = 164,
      TimeoutOccured = 165,
      UpgradeFailed = 166,
      UpsConfigStarted = 167,
      /// <summary>
      /// These four are aliases with the values 4, 6, 5 and 86. Enum.ToString on such a value may
      /// return either name, Enum.Parse of either name gives the same number, and Enum.GetValues
      /// lists the number once per name.
      /// </summary>
      OrderListCsv = OrderListExportCsv,
      OrderListExcel = OrderListExportExcel,
      OrderListPdf = OrderListExportPdf,
      OrderListSpecificationTexts = OrderListExportSpecificationTexts,

      //- TECHNICAL NOTIFICATIONS -> 666-799
      [Description("Duration between Request and Response")]
      DurationRequestToResponse = 666,

      //Pkn
      [Description("PKN request timed out.")]
      PknRequestTimedOut = 701,

      //- UNKNOWN NOTIFICATIONS -> 999+
      [Description("Unknown statistics event id")]
      Unknown = 999,

      /// <summary>
      /// These values lie above Unknown (999), so ordering by value, as Enum.GetValues does, places
      /// them after Unknown.
      /// </summary>
      [Description("Library create in solution")]
      LibraryCreateInSolution = 1201,

      [Description("Select - Catalog Info")]
      CatalogInfoSelected = 1501,

      [Description("Select - Smart filter")]
      SmartFilterSelected = 1502,

      /// <summary>
      /// ExportPdf (1503), ExportCsv (1504) and ExportExcel (1505) have their own numbers, distinct
      /// from the members their Obsolete messages name (5, 4, 6). A stored 1503 therefore never
      /// equals OrderListExportPdf.
      /// </summary>
      [Description("Export - PDF")]
      [Obsolete("OrderListExportPdf")]
      ExportPdf = 1503,

      [Description("Export - CSV")]
      [Obsolete("OrderListExportCsv")]
      ExportCsv = 1504,

      [Description("Export - Excel")]
      [Obsolete("OrderListExportExcel")]
      ExportExcel = 1505,

      /// <summary>
      /// The same applies here: the messages name SelectCompare (48) and SelectDeviceTypeFilter
      /// (12), but 1506 and 1507 are different values.
      /// </summary>
      [Description("Select - Comppare")]
      [Obsolete("SelectCompare")]
      SelectComppare = 1506,

      [Description("Select - Deivce-Typpe Filter")]
      [Obsolete("SelectDeviceTypeFilter")]
      SelectDeviceTyppeFilter = 1507
    }
  }
}

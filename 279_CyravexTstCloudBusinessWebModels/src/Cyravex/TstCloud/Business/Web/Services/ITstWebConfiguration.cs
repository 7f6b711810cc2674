using Cyravex.Business.Configuration;
using System.Collections.Generic;
using System.Linq;
using Cyravex.TstCloud.Business.Web.Models;
using Cyravex.TstCloud.Business.Web.Models.GenAi;
using Cyravex.TstCloud.Business.Web.Models.MalwareScan;
using Cyravex.TstCloud.Business.Web.Models.TstUpdate;

namespace Cyravex.TstCloud.Business.Web.Services
{
    /// <summary>
    /// Extends the base configuration so one instance serves both the shared and the web-specific
    /// settings.
    /// </summary>
    public interface ITstWebConfiguration : IConfiguration
    {
        #region TST 

        string AdvancedSearchMallExportStatisticsPath { get; }

        string BreakingNewsPath { get; }

        string CdnRoute { get; }

        /// <summary>
        /// This is a URL to mimic the exit from the mall from another application.
        /// </summary>
        /// <value>
        /// The debug mall logout URL.
        /// </value>
        string DebugMallLogoutUrl { get; }

        string ConfiguratorBaseUrl { get; }

        bool DriveTrainDownload { get; }

        bool EnableSupportNotifications { get; }

        string ExportPath { get; }

        string FilterTstEcadArticles { get; }

        string IsTrackingTransferDesktopProjectEnabledPath { get; }

        string LocalGraphicsPath { get; }

        string LogoutUrl { get; }

        /// <summary>
        /// Age limit counted in days.
        /// </summary>
        int MaxDeltaPackageAgeInDays { get; }

        Dictionary<string, string> PluginConfigurations { get; }        

        string PmdDatendrehscheibeInputFolder { get; }

        string PmdDatendrehscheibeOutputFolder { get; }

        string PmdC2ServerApiUrl { get; }

        string PmdL4ServerApiUrl { get; }

        string PmdL4ImportServerApiUrl { get; }

        string DriveTrainInputFolder { get; }

        string DriveTrainOutputFolder { get; }

        string PmdServerCertificateSubject { get; }

        /// <summary>
        /// Timeout counted in seconds.
        /// </summary>
        int PmdServerTimeoutSeconds { get; }

        /// <summary>
        /// Interval counted in hours.
        /// </summary>
        int PmdServiceCacheCleanupIntervallHours { get; }

        /// <summary>
        /// Gets the elements time to live (hours).
        /// </summary>
        /// <value>
        /// The pmd cache entry TTL hours.
        /// </value>
        int PmdServiceCacheEntryTtlHours { get; }
        
        /// <summary>
        /// Gets the pricing API route.
        /// </summary>
        /// <value>
        /// The pricing API.
        /// </value>
        string PricingApiRoute { get; }

        /// <summary>
        /// Gets the pricing API key.
        /// </summary>
        /// <value>
        /// The pricing API key.
        /// </value>
        string PricingApiKey { get; }

        string ProjectsOutputPath { get; }

        string ReleasesArchive { get; }

        string ReleasesDownloads { get; }

        string ShortApplicationUrl { get; }

        bool ShowPsuAssistantInDeviceFamily { get; }

        string SsoConfigurationPath { get; }

        /// <summary>
        /// Holds a secret used for token encryption, so its value belongs in protected
        /// configuration.
        /// </summary>
        string JWTEncryptionSecret { get; }

        /// <summary>
        /// Gets the ssrf validation settings.
        /// </summary>
        /// <value>
        /// The ssrf validation settings.
        /// </value>
        SsrfValidationOptions SsrfValidation { get; }

        string StartViewContent { get; }

        string StatisticOutputPath { get; }

        string StatisticPricesPath { get; }

        bool SupportNotificationEnableSsl { get; }

        /// <summary>
        /// Hour of the day at which notifications are sent, as an integer.
        /// </summary>
        int SupportNotificationSendAtHour { get; }

        string SupportNotificationSmtpAccountEmail { get; }

        /// <summary>
        /// Passwords for the mail account and the zip attachment are read as plain strings from
        /// configuration.
        /// </summary>
        string SupportNotificationSmtpAccountPsw { get; }

        string SupportNotificationSmtpAccountUser { get; }

        string SupportNotificationSmtpHost { get; }

        int SupportNotificationSmtpPort { get; }

        string SupportNotificationToEmail { get; }

        bool SupportNotificationZipAttachment { get; }

        string SupportNotificationZipAttachmentPsw { get; }

        /// <summary>
        /// Used as the URL prefix when a shared content file is turned into a URL, so it should
        /// have no trailing slash.
        /// </summary>
        string TstStaticFileRequestPathBase { get; }

        TstUpdateSettings TstUpdateSettings { get; }
        string UpdateSystemPath { get; }

        string UploadedEditionFilePath { get; }

        string UploadFileTempPath { get; }

        string UrlMapper { get; }

        /// <summary>
        /// Typed as string, not bool, so callers must parse it.
        /// </summary>
        string UseMinifiedWebFiles { get; }

        string PromoCodesFilePath { get; }

        /// <summary>
        /// Development switch read as a boolean.
        /// </summary>
        bool UseNgServe { get; }

        /// <summary>
        /// Gets the user information Address API route.
        /// </summary>
        /// <value>
        /// The user information Address API route.
        /// </value>
        string UserInformationApiRoute { get; }

        /// <summary>
        /// Gets the user information Address API key.
        /// </summary>
        /// <value>
        /// The user information Address AP key.
        /// </value>
        string UserInformationApiKey { get; }

        /// <summary>
        /// Gets the user information Address API timeout.
        /// </summary>
        /// <value>
        /// The user information Address API timeout.
        /// </value>
        int UserInformationApiTimeoutSeconds { get; }

        bool UseLocalGraphics { get; }

        #endregion TST

        #region APIS

        #region Digital Order System (DOS)

        string DosApiRoute { get; }

        string DosApiKey { get; }

        /// <summary>
        /// Gets the Digital Order System (DOS) cache lifetime for long living cache items in minutes.
        /// </summary>
        int DosCacheLongLifetimeMinutes { get; }

        /// <summary>
        /// Gets the Digital Order System (DOS) cache lifetime for short living cache items in minutes.
        /// </summary>
        int DosCacheShortLifetimeMinutes { get; }

        #endregion

        #region MalwareScan API

        string MalwareScanApiRoute { get; }

        string MalwareScanApiKey { get; }

        /// <summary>
        /// Window and repetition count together limit how often scans may run.
        /// </summary>
        int MalwareScanRateWindow { get; }

        int MalwareScanRateRepetitions { get; }

        bool SendMalwareScanNoResponseEmail { get; }

        /// <summary>
        /// Scan requests are limited to the data types listed here.
        /// </summary>
        IEnumerable<DataType> MalwareScanApiAllowedDataTypes { get; }

        #endregion

        #region Watermark

        string Watermark { get; }

        #endregion

        #region TST Api

        string TstApiKey { get; }

        #endregion

        GenAiConfiguration GenAi { get; }

        #endregion APIS
    }
}

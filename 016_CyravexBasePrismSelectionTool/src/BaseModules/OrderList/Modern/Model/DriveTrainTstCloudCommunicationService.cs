/*
 * Wraps the drive train endpoints of the TstCloud web API. GetDriveTrainApiUrl builds each
 * endpoint URL from one base address. Four methods then send a POST to create, a GET for the
 * status, a GET for the download and a PUT to register, and the last three address the drive train
 * by a token in the URL. Every call catches any exception, logs it through GLog and returns a
 * fallback (an empty string, DriveTrainState.Error or null). Callers therefore check results
 * instead of catching.
 */
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.TstCloud.Business.DriveTrain;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class DriveTrainTstCloudCommunicationService : IDriveTrainTstCloudCommunicationService
    {
        /// <summary>
        /// Picks the URL shape that GetDriveTrainApiUrl builds; Status and Register share one shape
        /// and differ only in the HTTP verb used.
        /// </summary>
        public enum DriveTrainApiUrl
        {
            Create,
            Status,
            Download,
            Register

        }

        private readonly IEnvironmentService _environmentService;
        private readonly IHttpService _httpService;
        private readonly IUrlService _urlService;

        public DriveTrainTstCloudCommunicationService(IEnvironmentService environmentService, IHttpService httpService, IUrlService urlService)
        {
            _environmentService = environmentService;
            _httpService = httpService;
            _urlService = urlService;
        }

        /// <summary>
        /// Take base B from GetTstCloudUrl("Api/DriveTrain") and token "t1". Create gives B, Status
        /// and Register give B/t1, and Download gives B/t1/download. A null token leaves B/, and a
        /// value outside the enum gives an empty string.
        /// </summary>
        internal string GetDriveTrainApiUrl(DriveTrainApiUrl purpose, string? token = null)
        {
            string baseUrl = _urlService.GetTstCloudUrl("Api/DriveTrain");

            switch (purpose)
            {
                case DriveTrainApiUrl.Create:
                    return baseUrl;
                case DriveTrainApiUrl.Status:
                case DriveTrainApiUrl.Register:
                    return $"{baseUrl}/{token}";
                case DriveTrainApiUrl.Download:
                    return $"{baseUrl}/{token}/download";
                default:
                    return string.Empty;
            }
        }

        public async Task<string> CreateDriveTrain(string motorMlfb, string gearboxMlfb, string atexCode, IReadOnlyDictionary<string, string> motorEcRows, IReadOnlyDictionary<string, string> gearboxEcRows)
        {
            string url = GetDriveTrainApiUrl(DriveTrainApiUrl.Create);
            try
            {
                // Each EC dictionary is flattened to "key:value" strings, so {"A": "1"} becomes
                // "A:1". A null response becomes an empty string, and a null dictionary throws
                // inside the try and ends in the catch below.
                return await _httpService.PostAsync<string, DriveTrainCreationRequest>(url, new DriveTrainCreationRequest
                {
                    MotorMlfb = motorMlfb,
                    GearboxMlfb =  gearboxMlfb,
                    AtexCode = atexCode,
                    MotorEcRows = motorEcRows.Select(kvp => $"{kvp.Key}:{kvp.Value}").ToList(),
                    GearboxEcRows = gearboxEcRows.Select(kvp => $"{kvp.Key}:{kvp.Value}").ToList()
                }) ?? string.Empty;
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
                return string.Empty;
            }
        }

        public async Task<DriveTrainState> GetDriveTrainStatus(string token)
        {
            string url = GetDriveTrainApiUrl(DriveTrainApiUrl.Status, token);
            try
            {
                return await _httpService.GetAsync<DriveTrainState>(url);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);

                // A failed request is reported as the Error state rather than as an exception, so
                // status checks can compare states only.
                return DriveTrainState.Error;
            }
        }

        public async Task<DriveTrainDownloadResponse?> DownloadDriveTrain(string token)
        {
            string url = GetDriveTrainApiUrl(DriveTrainApiUrl.Download, token);
            try
            {
                return await _httpService.GetAsync<DriveTrainDownloadResponse>(url);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
                return null;
            }
        }

        public async Task<DriveTrainRegisterResponse?> RegisterDriveTrain(string token)
        {
            string url = GetDriveTrainApiUrl(DriveTrainApiUrl.Register, token);
            try
            {
                // Registration is a PUT without a body. Null comes back on failure and also
                // whenever PutAsync itself yields null.
                return await _httpService.PutAsync<DriveTrainRegisterResponse>(url);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
                return null;
            }
        }
    }
}

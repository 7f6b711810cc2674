using System.Collections.Generic;
using System.Threading.Tasks;

using Cyravex.TstCloud.Business.DriveTrain;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    /// <summary>
    /// Talks to the cloud service for drive trains. The steps run in order: create the drive train,
    /// poll its status with the token, then download the file.
    /// </summary>
    public interface IDriveTrainTstCloudCommunicationService
    {
        /// <summary>
        /// Sends ec sections of motor and gearbox to create a drive train config in the cloud service.
        /// </summary>
        /// <param name="motorMlfb"></param>
        /// <param name="gearboxMlfb"></param>
        /// <param name="motorEcRows"></param>
        /// <param name="gearboxEcRows"></param>
        /// <returns>token for the status check and the download of the drive train file.</returns>
        Task<string> CreateDriveTrain(
            string motorMlfb,
            string gearboxMlfb,
            string atexCode,
            IReadOnlyDictionary<string, string> motorEcRows,
            IReadOnlyDictionary<string, string> gearboxEcRows);

        /// <summary>
        /// Loads the drive train config status with a drive train token.
        /// </summary>
        /// <param name="token">The user generated token to check the status and download the drive train file.</param>
        /// <returns>The status of the drive train download.</returns>
        Task<DriveTrainState> GetDriveTrainStatus(string token);

        /// <summary>
        /// Downloads the drive train file with a drive train token.
        /// </summary>
        /// <param name="token">The user generated token to check the status and download the drive train file.</param>
        /// <returns>The drive train file, document base64-encoded, and the file extension.</returns>
        Task<DriveTrainDownloadResponse> DownloadDriveTrain(string token);

        /// <summary>
        /// Requests a register model for the registration page.
        /// </summary>
        /// <returns>The register model for the registration page.</returns>
        Task<DriveTrainRegisterResponse> RegisterDriveTrain(string token);
    }
}

/*
 * Serves the cloud variant of IDriveTrainService on top of DriveTrainServiceBase. Lookups by id,
 * device, article or context key answer as if the solution graph held no drive trains. Creating
 * MLFBs or devices, the price check, and the creation and registration tasks throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    /// <summary>
    /// Service für die Verwaltung von Antriebssträngen in der Cloud.
    /// Diese Klasse ist für die Cloud noch nicht implementiert und gibt daher Dummy-Werte zurück.
    /// </summary>
    public class DriveTrainServiceCloud : DriveTrainServiceBase, IDriveTrainService
    {
        public Mlfb CreateDriveTrainMlfb(DriveTrain driveTrain)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns false for any article, so callers treat every article as outside a drive train.
        /// </summary>
        public bool IsInDriveTrain(Article article, ISolutionGraph solutionGraph)
        {
            return false;
        }

        public IEnumerable<DriveTrain> GetAllDriveTrainsInGraph(ISolutionGraph solutionGraph)
        {
            // yield break makes the method an iterator, so callers get an empty, non-null sequence
            // they can enumerate directly.
            yield break;
        }

        /// <summary>
        /// Both GetDriveTrain overloads return null, so callers must handle a drive train that is
        /// not found.
        /// </summary>
        public DriveTrain GetDriveTrain(string dtId, ISolutionGraph solutionGraph)
        {
            return null;
        }

        public DriveTrain GetDriveTrain(Device realDevice, ISolutionGraph solutionGraph)
        {
            return null;
        }

        public DriveTrainDevice CreateDriveTrainDevice(DriveTrain driveTrain)
        {
            throw new NotImplementedException();
        }

        public bool ShouldShowPrice()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both overloads return null for any key, as does the network MLFB lookup by token below.
        /// </summary>
        public string? GetContextContainerValue(string mlfb, DriveTrainContextContainerKey key)
        {
            return null;
        }

        public string? GetContextContainerValue(DriveTrain driveTrain, DriveTrainContextContainerKey key)
        {
            return null;
        }

        public string? GetDriveTrainNetworkMlfbFromContextContainer(string token)
        {
            return null;
        }

        /// <summary>
        /// This method and the registration method are not async, so the exception is raised at the
        /// call itself, before any task exists to await.
        /// </summary>
        public System.Threading.Tasks.Task StartDriveTrainCreationAsync(ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }

        public System.Threading.Tasks.Task<DriveTrainRegisterResponse?> StartDriveTrainRegistrationAsync(string dtMlfb)
        {
            throw new NotImplementedException();
        }
    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Service-Komponente mit der eine DriveTrain gesucht werden kann
    /// </summary>
    public interface IDriveTrainService
    {
        /// <summary>
        /// Diese Methode erstellt eine DriveTrain Mlfb
        /// </summary>
        Mlfb CreateDriveTrainMlfb(DriveTrain driveTrain);

        /// <summary>
        /// Diese Methode überprüft, ob ein String ein DriveTrain Mlfb repräsentiert
        /// </summary>
        bool IsDriveTrainMlfb(string mlfb);

        /// <summary>
        /// Diese Methode überprüft, ob ein Artikel ein Bestandteil von einer DriveTrain ist
        /// </summary>
        bool IsInDriveTrain(Article article, ISolutionGraph solutionGraph);

        /// <summary>
        /// Über diese Methode können alle in einem Graph befindlichen DriveTrains ermittelt werden.
        /// </summary>
        IEnumerable<DriveTrain> GetAllDriveTrainsInGraph(ISolutionGraph solutionGraph);

        /// <summary>
        /// Diese Methode gibt eine DriveTrain zurück,
        /// die sich im gegebenen SolutionGraph befindet.
        /// </summary>
        DriveTrain GetDriveTrain(string dtId, ISolutionGraph solutionGraph);

        /// <summary>
        /// Diese Methode gibt eine DriveTrain zurück,
        /// an die das übergebene Gerät angehört.
        /// </summary>
        DriveTrain GetDriveTrain(Device realDevice, ISolutionGraph solutionGraph);

        /// <summary>
        /// Diese Methode gibt ein DriveTrainDevice für ein DriveTrain zurück.
        /// </summary>
        DriveTrainDevice CreateDriveTrainDevice(DriveTrain driveTrain);

        /// <summary>
        /// Diese Methode gibt an, ob der Preis im aktuellen Kontext angezeigt wird oder nicht.
        /// </summary>
        bool ShouldShowPrice();

        /// <summary>
        /// Diese Methode liest einen Wert aus dem Contextcontainer zu der entsprechenden DriveTrain (wenn vorhanden).
        /// </summary>
        string GetContextContainerValue(string mlfb, DriveTrainContextContainerKey key);

        /// <summary>
        /// Diese Methode liest einen Wert aus dem Contextcontainer zu der entsprechenden DriveTrain (wenn vorhanden).
        /// </summary>
        string GetContextContainerValue(DriveTrain driveTrain, DriveTrainContextContainerKey key);

        /// <summary>
        /// Mapping eines DriveTrainToken auf eine Netzteil Mlfb
        /// </summary>
        string GetDriveTrainNetworkMlfbFromContextContainer(string token);

        /// <summary>
        /// Diese Methode startet eine asynchrone Anfrage um eine DriveTrain anzulegen
        /// </summary>
        /// <param name="solutionGraph">
        /// Der SolutionGraph aus dem die Antriebsstrangkonfiguration erstellt werden soll.
        /// </param>
        Task StartDriveTrainCreationAsync(ISolutionGraph solutionGraph);

        /// <summary>
        /// Diese Methode startet eine asynchrone Anfrage um eine DriveTrain registrieren zu lassen.
        /// </summary>
        /// <param name="dtMlfb">DriveTrain, die registriert werden soll</param>
        /// <returns>Das Ergebnis der Registrierung</returns>
        Task<DriveTrainRegisterResponse> StartDriveTrainRegistrationAsync(string dtMlfb);
    }
}

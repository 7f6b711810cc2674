/*
 * Immutable parameters for an export task cloud command: a GUID, the project name, a
 * disclaimer-accepted flag, the solution id and an export file with its name and content.
 */
namespace Cyravex.Business.SelectionTool.TstEcad
{
    public class CreateQuadatoExportTaskCloudCommandParameter
    {
        public CreateQuadatoExportTaskCloudCommandParameter(System.Guid id, string projectName, bool disclaimerAccepted, string solutionId, TstEcadExportFile tiaFile)
        {
            Id = id;
            ProjectName = projectName;
            DisclaimerAccepted = disclaimerAccepted;
            SolutionId = solutionId;
            TiaFile = tiaFile;
        }

        public System.Guid Id { get; }
        public string ProjectName { get; }
        public bool DisclaimerAccepted { get; }

        public string SolutionId { get; }

        public TstEcadExportFile TiaFile { get; }
    }
}

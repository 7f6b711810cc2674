/*
 * Returns a data location and per-family file paths as strings.
 */
namespace Cyravex.Business.SelectionTool.Services
{
    public interface ICsvResourceService
    {
        string GetDataLocation();

        string GetPathOfFile(string deviceFamilyName, string fileDefinition);
    }
}

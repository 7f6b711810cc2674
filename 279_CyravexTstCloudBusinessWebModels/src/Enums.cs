/*
 * Nested enums for the web models; CloudProjectActionType starts at 1, so its default value 0
 * matches no named member.
 */
namespace Cyravex.TstCloud.Business.Web.Models
{
  public class Enums
  {
    public enum ErrorStatus
    {
      Ok,
      Warning,
      Error
    }

    public enum FilterType
    {
      Assistant,
      DeviceType,
      UserSelection
    }

    public enum LogType
    {
      Info,
      Warn,
      Error
    }

    public enum CloudProjectActionType
    {
      RequestProjectToRelease = 1,
      FindUser,
      ReleaseProject,
      DenyReleaseProject
    }
  }
}

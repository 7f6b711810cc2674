/*
 * Numbers operation modes explicitly, so NotSet (0) is what an unset field holds.
 */
namespace Cyravex.Base.Web
{
    public enum OperationModeId
    {
        NotSet = 0,

        Localhost = 1,

        CyravexWeb = 2,

        CyravexWebFreeze = 3,

        SiemensStage = 4,

        SiemensLive = 5
    }
}

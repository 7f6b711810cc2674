/*
 * Declares how a motion profile print helper is built for one axis id.
 */
namespace Desktop.Load.UI.PrintingNewGen
{
    public interface IMotionProfileDataSourceHelperFactory
    {
        IMotionProfileDataSourceHelper Create(string axisId);
    }
}

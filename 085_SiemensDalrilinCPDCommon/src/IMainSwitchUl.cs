// Missing type of this part, written from its callers: the main switch of a UL infeed.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Main switch of a UL infeed.
    /// </summary>
    public interface IMainSwitchUl : IMainSwitch
    {
    }
}

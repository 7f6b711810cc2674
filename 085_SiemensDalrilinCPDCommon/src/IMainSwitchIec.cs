// Missing type of this part, written from its callers: the main switch of an IEC infeed.
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Main switch of an IEC infeed.
    /// </summary>
    public interface IMainSwitchIec : IMainSwitch
    {
    }
}

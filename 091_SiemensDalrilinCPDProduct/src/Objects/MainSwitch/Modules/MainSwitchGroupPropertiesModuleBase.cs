/*
 * Empty subclass inheriting LoadGroupCbGroupPropertiesModuleBase behaviour unchanged.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules
{
    public class MainSwitchGroupPropertiesModuleBase : LoadGroupCbGroupPropertiesModuleBase
    {
    }
}

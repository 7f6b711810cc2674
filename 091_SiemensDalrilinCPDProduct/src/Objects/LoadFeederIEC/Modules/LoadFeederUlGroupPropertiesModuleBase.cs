/*
 * Abstract properties module base whose OnShow returns null for every group, so subclasses that do
 * not override it supply no view object.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules
{
    public abstract class LoadFeederUlGroupPropertiesModuleBase : LoadFeederGroupPropertiesModule
    {
        protected LoadFeederUlGroupPropertiesModuleBase()
        {
        }

        public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            return null;
        }
    }
}

/*
 * Common base for load configure modules. It places them in the configurator category and holds a
 * command factory and service container for subclasses to set.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.Modules
{
    public abstract class ElectricalLoadConfigureModule : PluginDeviceModule
    {
        public override string Category { get; } = "configurator";

        protected IPluginCommandFactory m_PluginCommandFactory;


        protected ICpdServiceContainer m_Services;
    }
}

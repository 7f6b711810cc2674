/*
 * Configure module base for UL feeders, registered under the key "Configure"; OnShow returns null
 * for any group passed.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules;

public class FeederUlConfigureModuleBase : FeederConfigureModule
{
	protected FeederUlConfigureModuleBase() : base("Configure")
	{
	}

	public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
	{
		return null;
	}
}

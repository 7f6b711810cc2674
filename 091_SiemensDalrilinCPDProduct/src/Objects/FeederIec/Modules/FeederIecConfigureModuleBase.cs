/*
 * Configure module base for IEC feeders, registered under the key "Configure"; OnShow returns null
 * for any group passed.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules;

public abstract class FeederIecConfigureModuleBase : FeederConfigureModule
{
	protected FeederIecConfigureModuleBase() : base("Configure")
	{
	}

	public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
	{
		return null;
	}
}

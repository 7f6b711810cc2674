/*
 * Gives the IEC feeder configuration group type a fixed identifier and passes the properties and
 * configure modules unchanged to the shared feeder base type.
 */
using System;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederIec;

public class FeederConfigIecExtensibleGroupType : FeederConfigExtensibleGroupType
{
	/// <summary>
	/// Static so the identifier can be compared without an instance; Id below returns this same
	/// value.
	/// </summary>
	public static Guid GroupTypeId { get; } = new("9E9D5390-2042-4A50-8064-A1AD4BD0A456");

	protected override Guid Id => GroupTypeId;

	public FeederConfigIecExtensibleGroupType(FeederGroupPropertiesModule properties, FeederConfigureModule config) : base(properties, config)
	{
	}
}

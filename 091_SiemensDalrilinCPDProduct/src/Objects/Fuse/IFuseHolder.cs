/*
 * Describes a fuse holder by its ratings at three voltage levels, its poles, mounting, connection
 * and supported fuse sizes, and checks whether it fits a fuse or a load feeder.
 */
using System.Collections.Generic;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse;

public interface IFuseHolder
{
	FuseHolderConnectionType ConnectionType { get; }

	ValueWithUnit MaxCurrentAt400V { get; }

	ValueWithUnit MaxCurrentAt500V { get; }

	ValueWithUnit MaxCurrentAt690V { get; }

	ValueWithUnit MaxI2tAt400V { get; }

	ValueWithUnit MaxI2tAt500V { get; }

	ValueWithUnit MaxI2tAt690V { get; }

	ValueWithUnit MaxIcAt400V { get; }

	ValueWithUnit MaxIcAt500V { get; }

	ValueWithUnit MaxIcAt690V { get; }

	ValueWithUnit MaxIqAt400V { get; }

	ValueWithUnit MaxIqAt500V { get; }

	ValueWithUnit MaxIqAt690V { get; }

	string Mlfb { get; }

	FuseHolderMounting MountingType { get; }

	int NumberOfPoles { get; }

	IEnumerable<string> SupportedFuseSizes { get; }

	string Type { get; }

	/// <summary>
	/// The voltage parameter defaults to null, so callers may omit it, while the fuse and the phase
	/// flag are always required.
	/// </summary>
	bool FitsFuse(IFuseDetails fuse, bool singlePhase, ValueWithUnit voltage = null);

	bool FitsLoadFeeder(ValueWithUnit voltage, ValueWithUnit infeedIkmax, bool singlePhase);
}

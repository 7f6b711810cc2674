/*
 * Picks the axis whose portfolio was modified most recently, using a binary-encoded timestamp kept
 * per group under LastPortfolioModificationDate in session storage. One query scans the direct
 * child axes of a given group and skips single-axis drive types. The other scans every group for
 * single axes that carry a timestamp.
 */
using System;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Desktop.Axis.PlugIn.Types.PortfolioDefaults;

/// <summary>
/// Defines an implementation for <see cref="IAxisPortfolioFinder"/>.
/// </summary>
public sealed class AxisPortfolioFinder : IAxisPortfolioFinder
{
	private readonly IBackendServiceContainer _backendServiceContainer;

	/// <summary>
	/// Initializes a new instance of the <see cref="AxisPortfolioFinder"/> class.
	/// </summary>
	public AxisPortfolioFinder(IBackendServiceContainer backendServiceContainer)
	{
		_backendServiceContainer = backendServiceContainer;
	}

	/// <summary>
	/// Converts the stored long back with DateTime.FromBinary and returns null when no timestamp is
	/// stored; the guard throws InvalidOperationException for a group that is not an axis.
	/// </summary>
	private DateTime? LastModified(IReadOnlyExtensibleGroup axis)
	{
		Guards.EnsureThatItsAxis(axis);
		return _backendServiceContainer.SessionStorage.TryGetValue(axis,
			"LastPortfolioModificationDate", out long result)
				? DateTime.FromBinary(result)
				: (DateTime?)null;
	}

	/// <inheritdoc/>
	public SizerAxis GetAxisWithLastModifiedPortfolio(SizerGroup parentGroup)
	{
		ArgumentNullException.ThrowIfNull(parentGroup);
		ArgumentNullException.ThrowIfNull(parentGroup.ObjectId);
		ArgumentNullException.ThrowIfNull(_backendServiceContainer.SessionStorage);

		// A group without a timestamp yields null, which sorts below any date, so it is picked
		// only when no candidate has one; an empty candidate set returns null.
		var axis = _backendServiceContainer.Graph.GetExtensibleGroup(parentGroup.ObjectId)
			.GetGroups()
			.OfType<IReadOnlyExtensibleGroup>()
			.Where(g=> g.Type is AxisGroupType)
			.Where(g =>
				SerializationHelperCommons.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.AxisDriveType>(
					g,"AxisDriveType") != Shared.Common.DomainModel.Commons.Enums
						.AxisDriveType.SingleAxis
			)
			.OrderByDescending(LastModified)
			.FirstOrDefault();

		// Null when the group holds no axis other than single-axis ones.
		return axis == null ? null : new SizerAxis(axis.Id);
	}

	/// <inheritdoc/>
	public SizerAxis GetSingleAxisWithLastModifiedPortfolio()
	{
		// Unlike the per-group search, undated single axes are filtered out, so null here means no
		// single axis currently has a timestamp.
		var axis = _backendServiceContainer.Graph.GetExtensibleGroups()
			.Where(g => g.IsSingleAxis() && LastModified(g).HasValue)
			.OrderByDescending(LastModified)
			.FirstOrDefault();

		return axis == null ? null : new SizerAxis(axis.Id);
	}
}

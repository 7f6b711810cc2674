/*
 * Forbids every rearrangement of a control devices group in the project tree: each of the four
 * checks returns false whatever the new parent or target, so no move or paste is allowed.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase;

public class ControlDevicesGroupPermission : IExtensibleGroupPermission, IIdentifiablePermission
{
	public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
	{
		return false;
	}

	public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
	{
		return false;
	}

	public bool CanMoveInside(IProjectTreeGroup newParent)
	{
		return false;
	}

	public bool CanPaste(IProjectTreeGroup newParent)
	{
		return false;
	}
}

/*
 * Keeps an in-memory registry of group types keyed by their id string, filled through registration
 * and read when a group's type is needed. Lookups never return null: an unknown id resolves to a
 * fallback type with a fixed icon, an empty Guid id, only the group-properties module, and a tree
 * handler that refuses every edit.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class ExtensibleGroupRepository : IExtensibleGroupRepository
{
    private readonly Dictionary<string, ExtensibleGroupType> _groupTypes = new();

    #region Implementation of IExtensibleGroupRepository

    public ExtensibleGroupType GetGroupType(ExtensibleGroup extensibleGroup) =>
        GetGroupType(extensibleGroup.GroupTypeId);

    /// <summary>
    /// Each miss builds a new fallback instance, so callers cannot compare fallback results by
    /// reference.
    /// </summary>
    public ExtensibleGroupType GetGroupType(string groupTypeId) =>
        _groupTypes.TryGetValue(groupTypeId, out var groupType) ? groupType : new NullGroupType();

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the same id is registered twice, so each type
    /// id may be registered only once.
    /// </summary>
    public void RegisterGroupType(ExtensibleGroupType groupType) =>
        _groupTypes.Add(groupType.GetId(), groupType);

    #endregion
}

file class NullGroupType : ExtensibleGroupType
{
    public override object GetIcon(IReadOnlyExtensibleGroup group) =>
        "Normal.png";

    public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group) =>
        new RestrictiveHandler();

    protected override Guid Id { get; } = Guid.Empty;

    public override IEnumerable<ProgramModule> ProgramModules { get; } =
        ProgramModule.GroupProperties.Yield();

    /// <summary>
    /// Every check returns false, so items of an unregistered type cannot be cut, pasted, moved or
    /// removed in the project tree.
    /// </summary>
    private class RestrictiveHandler : IProjectTreeExecuteHandler
    {
        #region Implementation of IProjectTreeExecuteHandler

        public bool CanCut(IEnumerable<IProjectTreeItem> items) => false;

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items) => false;

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items) => false;

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items) => false;

        public bool CanPaste(IEnumerable<IProjectTreeItem> items) => false;

        public bool CanRemove(IEnumerable<IProjectTreeItem> items) => false;

        #endregion
    }
}

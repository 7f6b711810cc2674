// Missing from the first commit: the group service of the program (267 registers it for IGroupService): the group
// queries of the product database, which XmlDatabaseService answers from the catalog's groups.
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public class XmlGroupService : IGroupService
{
    /// <summary>
    /// The product database itself, seen as an IGroupService; each query below forwards to it
    /// unchanged, so results, ordering and handling of unknown names are whatever the database
    /// returns.
    /// </summary>
    private readonly IGroupService _groups;

    public XmlGroupService(IProductDatabaseService databaseService)
    {
        // The as-cast gives null both when the database doesn't implement IGroupService and when
        // databaseService is null, so either case throws ArgumentException here rather than
        // failing later on the first query.
        _groups = databaseService as IGroupService
                  ?? throw new ArgumentException("The product database does not answer group queries.", nameof(databaseService));
    }

    public IEnumerable<string> GetGroupMembers(string groupName) => _groups.GetGroupMembers(groupName);

    public IEnumerable<string> GetGroupNames(string groupMember) => _groups.GetGroupNames(groupMember);

    /// <summary>
    /// The params array is handed on as the same array, so calling with no names forwards an empty
    /// array.
    /// </summary>
    public IEnumerable<string> GetIntersectGroupMembers(params string[] groupNames) => _groups.GetIntersectGroupMembers(groupNames);

    public IEnumerable<string> GetIntersectGroupNames(params string[] groupMember) => _groups.GetIntersectGroupNames(groupMember);

    public IEnumerable<string> GetUnionGroupMembers(params string[] groupNames) => _groups.GetUnionGroupMembers(groupNames);

    public bool IsMemberOfGroup(string groupMember, string groupName) => _groups.IsMemberOfGroup(groupMember, groupName);

    public bool IsMemberOfUnionGroup(string groupMember, params string[] groupNames) => _groups.IsMemberOfUnionGroup(groupMember, groupNames);
}

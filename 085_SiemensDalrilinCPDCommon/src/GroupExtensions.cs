/*
 * Extension methods for walking and ordering the project tree of groups, devices and articles.
 * Child ordering is kept as a semicolon-separated id list in a group property (the navigation
 * sorting key by default): SetGroupSorting writes it and the GetOrdered methods read it back.
 * Path, ancestor and descendant helpers climb the tree through GetParent or recurse down through
 * GetGroups and GetDevices. Parent lookups for articles go through the article's device first and
 * fall back to its parent container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Plugin;
using static Siemens.Dalrilin.CPD.Common.CollectionExtensions;

namespace Siemens.Dalrilin.CPD.Common
{
	public static class GroupExtensions
	{
		public static IEnumerable<IReadOnlyGroup> GetOrderedGroups(this IReadOnlyGroup group, string? customPropertyName = null)
		{
			if (group is null)
				throw new ArgumentNullException(nameof(group));

			var sortingValue = group.GetProperty(customPropertyName ?? Constants.NavigationSortingKey);
			var groups = group.GetGroups();
			// With no sorting property the children come back in the order GetGroups gives them.
			if (!string.IsNullOrEmpty(sortingValue))
			{
				var defaultSorting = sortingValue.Split(";").ToArray();
				// OrderBy is deferred and stable, so the ranking runs when the caller enumerates,
				// and children with equal rank keep their original relative order.
				return groups.OrderBy(c => defaultSorting.IndexOf(c.Id));
			}
			else
			{
				return groups;
			}
		}

		public static IEnumerable<IGroup> GetOrderedGroups(this IGroup group, string? customPropertyName = null)
		{
			if (group is null)
				throw new ArgumentNullException(nameof(group));

			var sortingValue = group.GetProperty(customPropertyName ?? Constants.NavigationSortingKey);
			var groups = group.GetGroups();
			if (!string.IsNullOrEmpty(sortingValue))
			{
				var defaultSorting = sortingValue.Split(";").ToArray();
				return groups.OrderBy(c => defaultSorting.IndexOf(c.Id));
			}
			else
			{
				return groups;
			}
		}

		public static IEnumerable<IReadOnlyAccessor> GetOrderedGraphObjects(this IReadOnlyGroup group, string? customPropertyName = null)
		{
			if (group is null)
				throw new ArgumentNullException(nameof(group));

			var sortingValue = group.GetProperty(customPropertyName ?? Constants.NavigationSortingKey);
			var groups = group.GetGroups();
			var devices = group.GetDevices();
			// Groups and devices are merged into one array, groups first, so both kinds can be
			// ranked against the same id list.
			var graphObjects = Enumerable.Concat(
				new List<IReadOnlyAccessor>().Concat(groups),
				new List<IReadOnlyAccessor>().Concat(devices)
				).ToArray();

			if (!string.IsNullOrEmpty(sortingValue))
			{
				var defaultSorting = sortingValue.Split(";").ToArray();
				return graphObjects.OrderBy(e => defaultSorting.IndexOf(e.Id));
			}
			else
			{
				return graphObjects;
			}
		}

		public static string SetGroupSorting(this IPropertyContainer parentGroup, string id, int index, string? customPropertyName = null)
		{
			if (parentGroup is null)
				throw new ArgumentNullException(nameof(parentGroup));

			var propertyName = customPropertyName ?? Constants.NavigationSortingKey;
			var sortingValue = parentGroup.GetProperty(propertyName);

			// On a missing or empty property, index is ignored and the list starts with just this
			// id.
			if (string.IsNullOrEmpty(sortingValue))
			{
				parentGroup.SetProperty(propertyName, id);
				sortingValue = id;
			}
			else
			{
				var defaultSorting = sortingValue.Split(';').ToList();
				// List.Insert throws ArgumentOutOfRangeException when index is negative or larger
				// than the current count; e.g. "A;B" with id "X" at index 1 becomes "A;X;B". The
				// id is inserted whether or not it is already listed.
				defaultSorting.Insert(index, id);
				sortingValue = string.Join(';', defaultSorting);
				parentGroup.SetProperty(propertyName, sortingValue);
			}

			return sortingValue;
		}

		public static bool IsThisGroupType(this ExtensibleGroupType groupType, IReadOnlyGroup group)
		{
			ArgumentValidator.AssertNotNull(() => groupType);
			ArgumentValidator.AssertNotNull(() => group);

			// A group that is not extensible gives null to IsAssignableFrom, which then returns
			// false; otherwise the check also accepts group types derived from the type of
			// groupType.
			return groupType.GetType().IsAssignableFrom((group as IReadOnlyExtensibleGroup)?.Type.GetType());
		}

		public static IExtensibleGroupPermission GetProjectTreePermission(this IReadOnlyExtensibleGroup group)
		{
			ArgumentValidator.AssertNotNull(() => group);

			return group.Type.ProjectTreePermissions(group);
		}

		/// <summary>
		/// Adds all upper group names (optionally including the project name)
		/// </summary>
		/// <param name="group">The group object</param>
		/// <returns>String with full path i.e. "/Group/SubGroup/SomeMoreGroup"</returns>
		public static string GetFullGroupPath(this IReadOnlyGroup group, bool includeProject = true)
		{
			StringBuilder fullPathStringBuilder = new StringBuilder();
			BuildFullGroupPathRecursive(group, fullPathStringBuilder, includeProject);
			return fullPathStringBuilder.ToString();
		}

		public static string GetFullDevicePath(this IReadOnlyDevice device, bool includeProject = true)
		{
			StringBuilder fullPathStringBuilder = new StringBuilder();
			// When the device sits directly in the root group and the project is excluded, the
			// group path is skipped so the result is just "/DeviceName" rather than a doubled
			// separator.
			if (device.GetGroup()?.GetParent() != null || includeProject) //to avoid doubled seperator (with project)
			{
				BuildFullGroupPathRecursive(device.GetGroup(), fullPathStringBuilder, includeProject);
			}
			fullPathStringBuilder.Append('/');
			fullPathStringBuilder.Append(device.GetName());
			return fullPathStringBuilder.ToString();
		}

		/// <summary>
		/// Walks up the groups until one of type T is found.
		/// </summary>
		/// <param name="group">The group to start collecting from.</param>
		/// <returns>The group of type T or null if not found.</returns>
		public static IReadOnlyExtensibleGroup? GetAncestorOfGroupType<TExtensibleGroupType>(this IReadOnlyGroup? group)
			where TExtensibleGroupType : ExtensibleGroupType
		{
			// The starting group is tested first, so a group that already has the wanted type
			// returns itself.
			if (group is IReadOnlyExtensibleGroup extGroup && extGroup.Type is TExtensibleGroupType)
				return extGroup;
			return (group?.GetParent() != null) ? GetAncestorOfGroupType<TExtensibleGroupType>(group.GetParent()) : null;
		}

		public static IReadOnlyGroup? GetAncestorWhere(this IReadOnlyGroup? group, Func<IReadOnlyGroup, bool> predicate)
		{
			ArgumentValidator.AssertNotNull(() => group);
			ArgumentValidator.AssertNotNull(() => predicate);

			// The starting group is tested before any parent; the climb ends with null once a
			// group without a parent fails the predicate.
			if (predicate(group))
				return group;

			return (group.GetParent() != null) ? GetAncestorWhere(group.GetParent(), predicate) : null;
		}

		#region Helper methods

		/// <summary>
		/// Collects all groups below a to be specified group by groups with a to be specified group type and no own sub-childs of that group type.
		/// </summary>
		/// <typeparam name="T">The group type to start collecting from.</typeparam>
		/// <param name="group">The group on which a recursive loop identifies further groups below it.</param>
		/// <returns>List of IReadOnlyExtensibleGroups</returns>
		public static IReadOnlyList<IReadOnlyExtensibleGroup> GetChildrensOfType<TExtensibleGroupType>(this IReadOnlyGroup group)
			where TExtensibleGroupType : ExtensibleGroupType
		{
			ArgumentValidator.AssertNotNull(() => group);
			List<IReadOnlyExtensibleGroup> extensibleGroups = new List<IReadOnlyExtensibleGroup>();
			foreach (var readOnlyGroup in group.GetGroups())
			{
				// Recursion continues into every child whether or not it matched, so matches
				// nested under a match appear too, each after its ancestor in depth-first order.
				if (readOnlyGroup is IReadOnlyExtensibleGroup extensibleGroup && extensibleGroup.Type is TExtensibleGroupType)
				{
					extensibleGroups.Add(extensibleGroup);
				}
				extensibleGroups.AddRange(GetChildrensOfType<TExtensibleGroupType>(readOnlyGroup));
			}
			return extensibleGroups;
		}

		/// <summary>
		/// Recursively collect all <see cref="IReadOnlyDevice"/>s of the given <see cref="IReadOnlyGroup"/> and all its descendants' groups.
		/// </summary>
		/// <param name="group">The group to start collecting from.</param>
		/// <returns>List of IReadOnlyDevices</returns>
		public static IReadOnlyList<IReadOnlyDevice> GetAllNestedDevices(this IReadOnlyGroup group)
		{
			ArgumentValidator.AssertNotNull(() => group);

			var list = new List<IReadOnlyDevice>();

			// Own devices come first, then those of each subgroup in turn, giving a depth-first
			// order.
			list.AddRange(group.GetDevices());

			var readOnlyGroups = group.GetGroups();
			list.AddRange(readOnlyGroups.SelectMany(a => a.GetAllNestedDevices()));

			return list;
		}

		/// <summary>
		/// Recursively collect all <see cref="IReadOnlyDevice"/>s of the given <see cref="IReadOnlyGroup"/> and all its descendants' groups.
		/// </summary>
		/// <param name="group">The group to start collecting from.</param>
		/// <returns>List of IReadOnlyDevices</returns>
		public static IReadOnlyList<IReadOnlyDevice> GetAllNestedDevices(this IReadOnlyGroup group, string deviceTypeId)
		{
			ArgumentValidator.AssertNotNull(() => group);

			var list = new List<IReadOnlyDevice>();

			// Device type ids are compared ordinally and case-insensitively, and the same filter
			// is passed down to every subgroup.
			IEnumerable<IReadOnlyDevice> devices = group.GetDevices().Where(device => device.DeviceType.DeviceTypeId.Equals(deviceTypeId, StringComparison.OrdinalIgnoreCase));
			list.AddRange(devices);

			var readOnlyGroups = group.GetGroups();
			list.AddRange(readOnlyGroups.SelectMany(a => a.GetAllNestedDevices(deviceTypeId)));

			return list;
		}

		public static IReadOnlyAccessor? GetAccessorInProjectTree(this IReadOnlyAccessor accessor)
		{
			if (accessor is IReadOnlyGroup group)
				return group;
			if (accessor is IReadOnlyDevice device)
				return device;
			if (accessor is IReadOnlyArticle article)
				return article.GetDevice();

			return null;
		}

		public static IReadOnlyGroup? GetParentGroup(this IReadOnlyAccessor accessor)
		{
			if (accessor is IReadOnlyGroup group)
				return group.GetParent();

			if (accessor is IReadOnlyDevice device)
				return device.GetGroup();

			if (accessor is IReadOnlyArticle article)
				return article.GetDevice()?.GetGroup() ?? article.GetParentContainer()?.GetGroup();

			return null;
		}

		public static IGroup? GetParentGroup(this IAccessor accessor, IGraph graph)
		{
			// The graph is required even for groups and devices, though only the article case uses
			// it.
			ArgumentValidator.AssertNotNull(graph, nameof(graph));

			if (accessor is IGroup group)
				return group.GetParent();

			if (accessor is IDevice device)
				return device.GetGroup();

			if (accessor is IArticle article)
			{
				// The parent container is looked up again in the graph by its id only when the
				// article has no device group, to reach the writable container whose group is
				// returned.
				var parentArticleContainer = article.GetDevice()?.GetGroup() == null
					? article.GetParentContainer() == null
						? null
						: graph.GetArticleContainer(article.GetParentContainer().Id)
					: null;

				return article.GetDevice()?.GetGroup() ?? parentArticleContainer?.GetGroup();
			}

			return null;
		}

		public static IReadOnlyGroup? GetParentGroupOrSelfIfGroup(this IReadOnlyAccessor accessor)
		{
			if (accessor is IReadOnlyGroup group)
				return group;

			return GetParentGroup(accessor);
		}

		#endregion Helper methods

		#region Internal methods (private)

		private static void BuildFullGroupPathRecursive(IReadOnlyGroup? group, StringBuilder stringBuilder, bool includeProject = true)
		{
			if (group != null)
			{
				var parentGroup = group.GetParent();
				if (parentGroup != null)
				{
					// With includeProject false the root is left out by not recursing into a
					// parent that has no parent itself; e.g. for root "P" with child "A" and
					// grandchild "B", true gives "/P/A/B" and false gives "/A/B". A root group
					// passed in directly still appends its own name.
					if (includeProject || parentGroup.GetParent() != null)
					{
						BuildFullGroupPathRecursive(parentGroup, stringBuilder, includeProject);
					}
				}
				var groupName = group.GetName();
				// Groups with a null or empty name add no segment, so no empty "//" part appears.
				if (!string.IsNullOrEmpty(groupName))
				{
					stringBuilder.Append('/');
					stringBuilder.Append(groupName);
				}
			}
		}

		#endregion Internal methods (private)

		#region Public Methods

		public static string? GetGroupName(this IReadOnlyGraph graph, string? graphId)
		{
			// A null graph gives null instead of throwing, unlike the other methods here.
			if (graph is null)
				return null;

			return graph.GetGroup(graphId)?.GetName();
		}
		#endregion
	}
}

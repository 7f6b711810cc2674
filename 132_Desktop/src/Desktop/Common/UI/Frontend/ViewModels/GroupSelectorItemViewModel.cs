/*
 * Describes one selectable group by its id, its full backslash-separated path and a display name
 * taken from that path.
 */
using System.Linq;

namespace Desktop.Common.UI.Frontend.ViewModels
{
  public class GroupSelectorItemViewModel
    {
      public string GroupName { get; }

      public string GroupPath { get; }
      
      public string GroupId { get; }

      public GroupSelectorItemViewModel(string groupPath, string groupId)
      {
        GroupId = groupId;
        // Takes the text after the last backslash, so "Root\Sub\Leaf" gives "Leaf"; a path with no
        // backslash is used whole, and a trailing backslash gives an empty name.
        GroupName = groupPath.Split('\\').Last();
        GroupPath = groupPath;
      }
    }
}

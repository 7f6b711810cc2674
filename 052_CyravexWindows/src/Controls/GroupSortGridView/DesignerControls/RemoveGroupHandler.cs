/*
 * Callback signature that receives the name of a group to remove.
 */
namespace Cyravex.Windows.Controls.GroupSortGridView.DesignerControls
{
    public delegate void RemoveGroupHandler(string groupName);
}

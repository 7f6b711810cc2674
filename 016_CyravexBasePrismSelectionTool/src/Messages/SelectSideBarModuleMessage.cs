/*
 * Message that requests showing the side-bar module with the given id at the given side-bar
 * location.
 */
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class SelectSideBarModuleMessage : Message
{
    public string ModuleId { get; }
    public SideBarLocation Location { get; }

    public SelectSideBarModuleMessage(object sender, string moduleId, SideBarLocation location) : base(sender)
    {
        ModuleId = moduleId;
        Location = location;
    }
}

/*
 * Messages that announce which view model was selected or navigated to, with a navigation type
 * string, and that a project view or portal view became active. The two activation messages add
 * nothing to their base type and differ only in their type.
 */
using Cyravex.Messaging;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class SelectedViewModelTechMessage : Message
{
    public ViewModelBase ViewModel { get; private set; }

    public SelectedViewModelTechMessage(object sender, ViewModelBase viewModel) : base(sender)
    {
        ViewModel = viewModel;
    }
}

public class NavigationTechMessage: SelectedViewModelTechMessage
{
    public string NavigationType { get; private set; }
    
    /// <summary>
    /// Adds a free-form navigation type string to the selected view model, which is passed on to
    /// the base message.
    /// </summary>
    public NavigationTechMessage(object sender, ViewModelBase viewModel, string navigationType) : base(sender, viewModel)
    {
        NavigationType = navigationType;
    }
}

public class ProjectViewActivatedTechMessage : ViewActivatedTechMessage
{
    public ProjectViewActivatedTechMessage(object sender) : base(sender)
    {}
}

public class PortalViewActivatedTechMessage : ViewActivatedTechMessage
{
    public PortalViewActivatedTechMessage(object sender) : base(sender)
    {}
}

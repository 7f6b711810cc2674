/*
 * Checks two pieces of plug-in glue against stubbed host objects. A sizer popup definition must
 * reach the host popup service with its default button mapped. An article change on a device that
 * the project lists as a motion controller must make the change-set observer raise the
 * motion-controller notification for the project. Both the article change and the graph change set
 * have only non-public constructors, so they are built through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Project.PlugIn.Types;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Interfaces.Notifications;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// Popups of the drive-sizing plug-in and the project's change-set observer (194).
/// </summary>
public class PluginPopupAndChangeSetObserverTests
{
    [Fact]
    public void A_popup_whose_default_button_is_yes_reaches_the_host_with_yes_as_default()
    {
        PopupDefinition shown = null;
        var service = new SizerPluginPopupService
        {
            PluginPopupService = Fake<Cyravex.Plugin.IPluginPopupService>.Of((name, args) => name == "ShowModal" ? shown = (PopupDefinition)args[0] : null)
        };

        service.ShowModal(new SizerPopupDefinition { Buttons = SizerPopupFooterButtons.YES_NO, DefaultButton = SizerPopupFooterButton.Yes });

        Assert.Equal(PopupFooterButton.Yes, shown.DefaultButton);
    }

    [Fact]
    public void Changing_an_article_on_a_motion_controller_raises_the_motion_controller_changed_notification()
    {
        var controller = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "controller" : null);
        var article = Fake<IReadOnlyArticle>.Of((name, _) => name switch { "get_Id" => "article", "GetDevice" => controller, _ => null });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetProjectGroupId" => "project",
            "GetMotionControllers" => new[] { new MotionControlInfo("controller", "PLC", "type") },
            _ => null
        });
        // ArticleChange has a single non-public constructor; it is invoked with the article and
        // the name of the changed member.
        var change = (ArticleChange)typeof(ArticleChange).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single().Invoke([article, "Name"]);
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        // Each constructor parameter is filled by its role: the reason is Change, articleChanges
        // holds the one change, and every other parameter gets an empty array of its element type.
        var changeSet = (GraphChangeSet)constructor.Invoke(constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "articleChanges" ? new[] { change }
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray());
        var observer = new ProjectChangeSetObserver();
        observer.SetItemTypes(AxisGroupType.GetInstance(), DcLinkGroupType.GetInstance(), Guid.Empty);
        observer.SetProject(project);

        // The article's device has the id that the project lists as a motion controller, so the
        // notification is raised under the project group's id.
        Assert.Contains("project", observer.CheckGraphChanges(changeSet).CollectObjectIds(ProjectNotifications.MotionControllerChanged));
    }
}

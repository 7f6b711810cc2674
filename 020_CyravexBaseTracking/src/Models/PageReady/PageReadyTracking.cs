/*
 * Event for a page becoming ready, with the identifier "page.ready"; its data can be any object.
 */
namespace Cyravex.Base.Tracking.Models.PageReady;

public class PageReadyTracking : Tracking
{
    public PageReadyTracking(object data) : base(data)
    {

    }
    protected override string GetActionName() => "ready";

    protected override string GetActionPrefix() => "page";
}

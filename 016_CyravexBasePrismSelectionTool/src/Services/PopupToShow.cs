
/*
 * Immutable holder for a popup's title, description, button set and icon, all set once through the
 * constructor and only readable afterwards.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services;

public class PopupToShow
{
    public string Title { get; }
    public string Description { get; }
    public PopupToShowButtons PopupButtons { get; }
    public PopupToShowIcon PopupIcon { get; }

    public PopupToShow(string title, string description, PopupToShowButtons popupButtons, PopupToShowIcon popupIcon)
    {
        Title = title;
        Description = description;
        PopupButtons = popupButtons;
        PopupIcon = popupIcon;
    }
}

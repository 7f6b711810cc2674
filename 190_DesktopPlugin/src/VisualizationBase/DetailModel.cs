/*
 * Holds one name/value row for display, with an optional image and a busy-indicator visibility.
 * The four constructors differ only in which of these two optional parts they take; an omitted
 * part defaults to no image and to Collapsed.
 */
using System.Windows;
using System.Windows.Media;

namespace Desktop.Plugin.VisualizationBase;

public class DetailModel
{
    public string Name { get; set; }
    public string Value { get; set; }
    public ImageSource ImageSource { get; set; }
    /// <summary>
    /// These are plain auto-properties without change notification, so setting one after binding
    /// does not update a WPF view by itself.
    /// </summary>
    public Visibility BusyIndicatorVisibility { get; set; }

    public DetailModel(string name, string value, ImageSource imageSource,
        Visibility busyIndicatorVisibility)
    {
        Name = name;
        Value = value;
        ImageSource = imageSource;
        BusyIndicatorVisibility = busyIndicatorVisibility;
    }

    public DetailModel(string name, string value, ImageSource imageSource)
    {
        Name = name;
        Value = value;
        ImageSource = imageSource;
        BusyIndicatorVisibility = Visibility.Collapsed;
    }
        
        
    public DetailModel(string name, string value)
    {
        Name = name;
        Value = value;
        ImageSource = null;
        BusyIndicatorVisibility = Visibility.Collapsed;
    }


    public DetailModel(string name, string value, Visibility busyIndicatorVisibility) 
    {
        Name = name;
        Value = value;
        ImageSource = null;
        BusyIndicatorVisibility = busyIndicatorVisibility;
    }
}

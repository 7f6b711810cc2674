/*
 * Code-behind type for a resource dictionary, with no construction logic of its own.
 */
using System.Windows;

namespace Desktop.Plugin.Themes;

public class Generic : ResourceDictionary
{
    public Generic()
    {
    }
}

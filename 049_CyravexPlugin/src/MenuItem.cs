using System.Globalization;
using System.Windows.Input;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Represents a context menu item. A context menu item is a menu item which appears as an
    /// additional button in the context menu area of the solution selection view and would contain
    /// a command to perform actions on the corresponding project item.
    /// </summary>
    public abstract class MenuItem
    {
        /// <summary>
        /// Gets the command to execute when the context menu button is clicked.
        /// <remarks>
        /// Predefined Commands can be found in:
        /// <see cref="CommandDefinitions"/>
        /// </remarks>
        /// </summary>
        public abstract ICommand Command { get; }

        /// <summary>
        /// Get the menu item entry title text dependent on the current culture.
        /// </summary>
        /// <param name="culture">User culture</param>
        /// <returns>The localized menu item entry title text.</returns>
        public abstract string GetTitle(CultureInfo culture);

        /// <summary>
        /// AutomationId used for UI Automation and UI Testing.
        /// </summary>
        public virtual string AutomationId => GetType().FullName!;
    }
}

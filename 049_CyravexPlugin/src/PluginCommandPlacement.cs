/*
 * Pairs a command with a location Guid and with label and visibility getters, which run again on
 * every property read.
 */
namespace Cyravex.Plugin
{
    public class PluginCommandPlacement(PluginCommand command, Guid location, string text, Func<bool> visibleGetter = null)
    {
        private readonly Func<string> _textGetter = () => text;

        /// <summary>
        /// Chains to the primary constructor with null text, then replaces the fixed-text getter
        /// with the supplied one.
        /// </summary>
        public PluginCommandPlacement(PluginCommand command, Guid location, Func<string> textGetter,
            Func<bool> visibleGetter = null) : this(command, location, (string)null, visibleGetter) => 
            _textGetter = textGetter;

        public PluginCommand Command { get; set; } = command;

        public Guid Location { get; set; } = location;

        public string Text => _textGetter();

        /// <summary>
        /// With no visibility getter, the placement is always visible.
        /// </summary>
        public bool IsVisible => visibleGetter?.Invoke() ?? true;
    }
}

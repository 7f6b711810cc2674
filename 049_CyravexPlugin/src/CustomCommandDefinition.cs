using System;
using System.Windows.Input;

using Cyravex.Base.ValueObjects;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Definition for a custom action provided by a project tree ex
    /// </summary>
    [PublicAPI]
    public class CustomCommandDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomCommandDefinition"/> class.
        /// </summary>
        /// <param name="command">The command, which should be executed if the action is chosen.</param>
        /// <param name="textId">The text ID, which is used to identify the text for this action in the language context.
        /// The right text is picked and displayed by the framework for the user.</param>
        /// <exception cref="ArgumentNullException">If any of the provided parameters are <c>null</c>!</exception>
        public CustomCommandDefinition(ICommand command, string textId)
        {
            // Both the command and the text id are required for text-only actions.
            Command = Validate.NotNull(command, nameof(command));
            TextId = Validate.NotNull(textId, nameof(textId));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomCommandDefinition"/> class.
        /// </summary>
        /// <param name="command">The command, which should be executed if the action is chosen.</param>
        /// <param name="textId">The text ID, which is used to identify the text for this action in the language context.
        /// The right text is picked and displayed by the framework for the user.</param>
        /// <param name="iconType">The icon type, which is used to identify the icon for this action.
        /// The right icon is picked and displayed by the framework for the user.</param>
        /// <exception cref="ArgumentNullException">If any of the provided parameters are <c>null</c>!</exception>
        public CustomCommandDefinition(ICommand command, string textId, IconType iconType)
        {
            // Giving an icon here is what sets HasIcon, since IconType alone cannot show that no
            // icon was given.
            Command = Validate.NotNull(command, nameof(command));
            TextId = Validate.NotNull(textId, nameof(textId));
            IconType = iconType;
            HasIcon = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomCommandDefinition"/> class.
        /// </summary>
        /// <param name="command">The command, which should be executed if the action is chosen.</param>
        /// <param name="iconType">The icon type, which is used to identify the icon for this action.
        /// The right icon is picked and displayed by the framework for the user.</param>
        /// <exception cref="ArgumentNullException">If any of the provided parameters are <c>null</c>!</exception>
        public CustomCommandDefinition(ICommand command, IconType iconType)
        {
            // Icon-only action: TextId stays null here, so code reading TextId must allow for
            // that.
            Command = Validate.NotNull(command, nameof(command));
            IconType = iconType;
            HasIcon = true;
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        internal ICommand Command { get; }

        /// <summary>
        /// Gets a value indicating whether instance has icon.
        /// </summary>
        internal bool HasIcon { get; }

        /// <summary>
        /// Gets the icon type.
        /// </summary>
        internal IconType IconType { get; }

        /// <summary>
        /// Gets the text ID.
        /// </summary>
        internal string TextId { get; }
    }
}

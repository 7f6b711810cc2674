/*
 * Message for newly created identifiables; both constructors pass straight to IdentifiableMessage,
 * and the debugger shows its Identifiables sequence.
 */
namespace Cyravex.Business.Messages
{
	using System.Collections.Generic;
	using System.Diagnostics;

	/// <summary>
	/// Announces identifiables that were created (the counterpart of <see cref="IdentifiableRemovedMessage"/>).
	/// </summary>
	[DebuggerDisplay(nameof(IdentifiableMessage.Identifiables) + "={" + nameof(IdentifiableMessage.Identifiables) + "}")]
	public class IdentifiableCreatedMessage : IdentifiableMessage
	{
		public IdentifiableCreatedMessage(object sender, IIdentifiable<string> identifiable)
			: base(sender, identifiable)
		{
		}

		public IdentifiableCreatedMessage(object sender, IEnumerable<IIdentifiable<string>> identifiables)
			: base(sender, identifiables)
		{
		}
	}
}

namespace Cyravex.Business.Messages
{
	using System.Collections.Generic;
	using System.Diagnostics;

	/// <summary>
	/// Enthält alle Informationen über die Entfernung von Objekten des Typs <see cref="IIdentifiable{T}" />
	/// </summary>
	/// <seealso cref="IdentifiableMessage" />
	[DebuggerDisplay(nameof(IdentifiableMessage.Identifiables) + "={" + nameof(IdentifiableMessage.Identifiables) + "}")]
	public class IdentifiableRemovedMessage : IdentifiableMessage
	{
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="IdentifiableRemovedMessage" />-Klasse.
		/// </summary>
		/// <param name="sender">Der Sender</param>
		/// <param name="identifiable">Das entfernte Element</param>
		public IdentifiableRemovedMessage(object sender, IIdentifiable<string> identifiable)
			: base(sender, identifiable)
		{
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="IdentifiableRemovedMessage" />-Klasse.
		/// </summary>
		/// <param name="sender">Der Sender</param>
		/// <param name="identifiables">Die entfernten Elemente</param>
		public IdentifiableRemovedMessage(object sender, IEnumerable<IIdentifiable<string>> identifiables)
			: base(sender, identifiables)
		{
		}
	}
}

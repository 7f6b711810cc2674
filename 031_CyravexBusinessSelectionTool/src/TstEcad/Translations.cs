/*
 * Data contract for one language's texts, serialized as language and texts; Texts starts as an
 * empty dictionary and its count feeds the debugger display.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.TstEcad
{
	[DebuggerDisplay( "Language={Language}, Text-Count={Texts.Count}" )]
	[DataContract]
	public class Translations
	{
		[DataMember( Name = "language" )]
		public string Language { get; set; } = string.Empty;

		[DataMember( Name = "texts" )]
		public IDictionary<string, string> Texts { get; set; } = new Dictionary<string, string>();
	}
}

using System.Collections.Generic;

namespace Cyravex.Collections
{
	/// <summary>
	/// Compatible with the string list
	/// </summary>
	[System.Serializable]
	public class StringCollectionEx : List<string>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StringCollectionEx"/> class.
		/// </summary>
		public StringCollectionEx()
		{
		}
	}
}

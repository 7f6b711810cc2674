using System.Collections.Generic;

using Cyravex.Collections.Generic;

namespace Cyravex.Text
{
    /// <summary>
    /// Represents a string in its ordinal representation. This is basically a generalized trie type
    /// possessing a pointer to the unit's current position (the position an unfinished word ending with "end marker" could currently be concatinated with the latest letter).
    /// </summary>
    public interface IWord
    {
        /// <summary>
        /// Holds the word's currently used trie chain.
        /// </summary>
        IList<ICounter<char>> Letters { get; }


        /// <summary>
        /// Gets the complete character sequence this instance currently represents.
        /// </summary>
        IEnumerable<char> Sequence { get; }


        /// <summary>
        /// Increments the current character counter or resets to first character if "end marker" has currently been reached.
        /// </summary>
        void Inc();
    }
}

/*
 * Word is a sequence of character counters, and its text is the current character of each counter
 * in order. Inc advances only the first counter. Random replaces every counter with a new cycling
 * counter that starts at a random character within the old counter's range.
 */
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Cyravex.Text
{
    [DebuggerDisplay("{ToString()}")]
    public class Word : IWord
    {
        private IList<ICounter<char>> _letters;
        #region properties
        public IList<ICounter<char>> Letters
        {
            // The list is created on first read, so Letters is never null unless a derived class
            // sets null.
            get => _letters ?? (_letters = new List<ICounter<char>>());
            protected set => _letters = value;
        }
        #endregion

        #region methods
        public void Inc()
        {
            // An empty word does nothing. Otherwise only the first counter moves, and what happens
            // at its end depends on that counter's mode.
            var first = Letters.FirstOrDefault();
            if (first == null)
                return;

            first.Inc();
        }

        public void Random()
        {
            var rnd = new System.Random();
            var list = new List<ICounter<char>>();
            foreach (var counter in Letters)
            {
                // Random.Next includes From and excludes To, so the starting character is below
                // To. The old counters are discarded, and the whole list is replaced.
                var i = rnd.Next(counter.From, counter.To);
                var c = new CharCounter(counter.From, counter.To, (char)i, Counter.Modes.Cycle);
                list.Add(c);
            }
            Letters = list;
        }

        public IEnumerable<char> Sequence => Letters.Select(c => c.Current);
        #endregion

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (var letter in Sequence)
            {
                builder.Append(letter);
            }

            return builder.ToString();
        }
    }
}

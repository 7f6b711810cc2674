/*
 * Steps Current through the characters from From to To. When Inc is called at To, Cycle mode wraps
 * Current back to From and any other mode leaves it at To. OverFlow is raised in both cases.
 */
using Cyravex.Collections.Generic;

namespace Cyravex.Text
{
    /// <summary>
    /// Counts through the characters From..To; passing To raises OverFlow (so that, chained, the
    /// counters of a word carry like the digits of a number).
    /// </summary>
    public class CharCounter : ICounter<char>
    {
        public CharCounter(char from, char to, Counter.Modes mode) : this(from, to, from, mode)
        {
        }

        /// <summary>
        /// The given current is not checked against the range From to To.
        /// </summary>
        public CharCounter(char from, char to, char current, Counter.Modes mode)
        {
            From = from;
            To = to;
            Current = current;
            Mode = mode;
        }

        public event Action OverFlow;

        public char Current { get; private set; }

        public char From { get; }

        public char To { get; }

        public Counter.Modes Mode { get; set; }

        public IEnumerable<char> Sequence
        {
            get
            {
                for (var c = From; c <= To; c++)
                {
                    yield return c;
                }
            }
        }

        public void Inc()
        {
            // Example: with From 'a', To 'c' and Current 'b', Inc gives 'c'. The next Inc in Cycle
            // mode gives 'a' and raises OverFlow.
            if (Current < To)
            {
                Current++;
                return;
            }

            if (Mode == Counter.Modes.Cycle)
            {
                Current = From;
            }

            OverFlow?.Invoke();
        }

        public void Reset()
        {
            Current = From;
        }
    }
}

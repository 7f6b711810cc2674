/*
 * Builds a word of letter counters cycling from 'A' to 'Z', wiring each counter's OverFlow event
 * to the Inc of the counter after it, so the first letter is the fastest-changing one, like an
 * odometer.
 */
using Cyravex.Collections.Generic;

namespace Cyravex.Text
{
  public class AlphaWord : Word
  {
    public AlphaWord(int numberOfChars)
    {
      CharCounter preCounter = null;

      for (var i = 0; i < numberOfChars; i++)
      {
        var charCounter = new CharCounter('A', 'Z', Counter.Modes.Cycle);
        Letters.Add(charCounter);

        if (preCounter != null)
          preCounter.OverFlow += charCounter.Inc;

        preCounter = charCounter;
      }
    }
  }
}

/*
 * Builds a line of numberOfWords letter words, incrementing each one as many times as its index
 * plus offset, so neighbouring words hold consecutive counter values.
 */
namespace Cyravex.Text
{
  public class AlphaLine : Line
  {
    public AlphaLine(int numberOfWords, int numberOfCharsOfEachWord, int offset = 0)
    {
      var counterValue = offset;
      var maxCounterValue = numberOfWords + offset;

      for (var i = offset; i < maxCounterValue; i++)
      {
        var alphaWord = new AlphaWord(numberOfCharsOfEachWord);
        Increment(alphaWord, counterValue);
        Words.Add(alphaWord);
        counterValue++;
      }
    }
  }
}

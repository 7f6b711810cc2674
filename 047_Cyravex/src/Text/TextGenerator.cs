/*
 * Builds text from AlphaLine objects, one per line index, by appending each line's string in
 * order.
 */
using System.Text;

namespace Cyravex.Text
{
    public class TextGenerator
    {
        #region static methods
        public static string CreateText(int numberOfLines, int numberOfWordsOfEachLine, int numberOfCharOfEachWord)
        {
            // The product only sets the initial capacity. For example, 2 lines of 3 words with 4
            // characters each reserve 24 characters.
            StringBuilder builder = new StringBuilder(numberOfLines * numberOfWordsOfEachLine * numberOfCharOfEachWord);

            for (int index = 0; index < numberOfLines; index++)
            {
                // The line index is passed in, so each line can depend on its position.
                var line = new AlphaLine(numberOfWordsOfEachLine, numberOfCharOfEachWord, index);
                builder.Append(line.ToString());
            }

            return builder.ToString();
        }
        #endregion
    }
}

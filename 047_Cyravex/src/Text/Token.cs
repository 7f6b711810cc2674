using System;
using System.Globalization;

namespace Cyravex.Text
{
    /// <summary>
    /// Token, das bei der Worterkennung verwendet wird.
    /// </summary>
    class Token
    {
        private readonly decimal _number;

        public Token(TokenTypes tokenType, string value)
        {
            TokenType = tokenType;
            if (tokenType == TokenTypes.Number)
            {
                try
                {
                    // A comma is turned into a dot and parsed with the invariant culture, so "3,5"
                    // and "3.5" both give 3.5.
                    _number = Convert.ToDecimal(value.Replace(',', '.'), CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    // Unparsable text yields zero, so a Number token never throws; Text still
                    // keeps the raw value.
                    _number = default(decimal);
                }
            }
            Text = value;
        }


        #region public properties
        /// <summary>
        /// Gibt einen decimal Wert zurück, wenn TokenType auf Number gesetzt ist.
        /// </summary>
        public decimal Number => _number;

        public string Text { get; }

        public TokenTypes TokenType { get; }
        #endregion
    }
}

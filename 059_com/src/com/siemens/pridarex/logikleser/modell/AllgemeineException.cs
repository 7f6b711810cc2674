/*
 * Exception whose numeric errorType selects one of nine descriptions in errorDescriptions, plus a
 * free reason text; Message joins them as description, colon and reason.
 */
using System;

namespace com.siemens.pridarex.logikleser.modell
{
    public class AllgemeineException : Exception
    {
        private const long serialVersionUID = 1L;

        /// <summary>
        /// Each constant is the index of its description below, so both lists must keep the same
        /// order and length.
        /// </summary>
        public const int UNKNOWN_ERROR = 0;
        public const int LONELY_SYNTAX_CHAR = 1;
        public const int MLFB_TRANSLATE_ERROR = 2;
        public const int MLFB_MISSING = 3;
        public const int SUBATTRIBUTE_MISSING = 4;
        public const int TYPECAST_ERROR = 5;
        public const int UNIT_ERROR = 6;
        public const int HIERARCHY_SHORTEN_ERROR = 7;
        public const int DIVIDE_BY_ZERO = 8;

        private static readonly string[] errorDescriptions = new string[]
        {
            "Unknown Error",
            "Vereinsamtes Syntaxzeichen",
            "Fehler bei der MLFB-�bersetzung",
            "MLFB (+Option~Pseudooption) fehlt",
            "Subattribut nicht gefunden",
            "Typkonvertierung zur Zahl fehlgeschlagen",
            "Einheit konnte nicht an den Wert geh�ngt werden",
            "Hierarchie konnte nicht gek�rzt werden",
            "Teilen durch Null nicht m�glich"
        };

        private int errorType;
        private string reason;

        public AllgemeineException(int errorType, string reason)
        {
            // Out-of-range codes fall back to UNKNOWN_ERROR, so errorType -1 or 9 reads as
            // "Unknown Error" and the getters never index outside the table.
            if (errorType < 0 || errorType >= errorDescriptions.Length)
            {
                errorType = 0;
            }
            this.errorType = errorType;
            this.reason = reason;
        }

        public override string Message
        {
            get
            {
                // For DIVIDE_BY_ZERO with reason "x/0" this gives that description followed by ":
                // x/0"; a null reason leaves nothing after the colon and space.
                return errorDescriptions[errorType] + ": " + reason;
            }
        }

        public virtual int ErrorType
        {
            get
            {
                return errorType;
            }
        }

        public virtual string ErrorDescription
        {
            get
            {
                return errorDescriptions[errorType];
            }
        }

        public virtual string Reason
        {
            get
            {
                return reason;
            }
        }
    }
}

/*
 * Works like an enum with data: nine fixed MlfbFehler instances, each pairing a name, an ordinal,
 * an InnerEnum value, a numeric kurzzeichen and a beschreibung text. The static constructor builds
 * them in declaration order and fills valueList, which values and valueOf read. MlfbWerkzeuge
 * throws them inside MlfbException, whose Message is the beschreibung.
 */
using System;
using System.Collections.Generic;

namespace stroweichware.mlfbvorbehandlung
{
    public sealed class MlfbFehler
    {
        public static readonly MlfbFehler UNBEKANNT;
        public static readonly MlfbFehler M_ALPHANUM;
        public static readonly MlfbFehler M_ZEICHEN_IO;
        public static readonly MlfbFehler M_9Z_OHNE_O;
        public static readonly MlfbFehler O_LAENGE;
        public static readonly MlfbFehler P_LAENGE;
        public static readonly MlfbFehler O_MEHRFACH;
        public static readonly MlfbFehler P_MEHRFACH;
        public static readonly MlfbFehler P_NICHT_ASCII;

        /// <summary>
        /// Instances in declaration order; values and valueOf depend on the static constructor
        /// having filled it.
        /// </summary>
        private static readonly List<MlfbFehler> valueList;

        public readonly InnerEnum innerEnumValue;
        private readonly string nameValue;
        private readonly int ordinalValue;
        /// <summary>
        /// A shared counter that the private constructor reads; as a static int it starts at 0, so
        /// UNBEKANNT gets ordinal 0 and P_NICHT_ASCII gets ordinal 8.
        /// </summary>
        private static int nextOrdinal;

        /// <summary>
        /// A numeric code separate from the ordinal; O_LAENGE, for example, has ordinal 4 but
        /// kurzzeichen 114.
        /// </summary>
        public readonly int kurzzeichen;
        public readonly string beschreibung;

        static MlfbFehler()
        {
            UNBEKANNT = new MlfbFehler("UNBEKANNT", InnerEnum.UNBEKANNT, 101, "Unbekannter Fehler in der MLFB");
            M_ALPHANUM = new MlfbFehler("M_ALPHANUM", InnerEnum.M_ALPHANUM, 111, "Alphanumerische Zeichenkombination entspricht keiner MLFB");
            M_ZEICHEN_IO = new MlfbFehler("M_ZEICHEN_IO", InnerEnum.M_ZEICHEN_IO, 112, "Unzul�ssiges Zeichen I oder O in der MLFB");
            M_9Z_OHNE_O = new MlfbFehler("M_9Z_OHNE_O", InnerEnum.M_9Z_OHNE_O, 113, "9 oder Z ab MLFB-Stelle 5 nur in Kombination mit Optionen zul�ssig");
            O_LAENGE = new MlfbFehler("O_LAENGE", InnerEnum.O_LAENGE, 114, "Mindestens eine Option hat nicht die korrekte L�nge");
            P_LAENGE = new MlfbFehler("P_LAENGE", InnerEnum.P_LAENGE, 115, "Mindestens eine Pseudooption hat nicht die korrekte L�nge");
            O_MEHRFACH = new MlfbFehler("O_MEHRFACH", InnerEnum.O_MEHRFACH, 116, "Mindestens eine Option ist mehrfach enthalten");
            P_MEHRFACH = new MlfbFehler("P_MEHRFACH", InnerEnum.P_MEHRFACH, 117, "Mindestens eine Pseudooption ist mehrfach enthalten");
            P_NICHT_ASCII = new MlfbFehler("P_NICHT_ASCII", InnerEnum.P_NICHT_ASCII, 118, "Mindestens eine Pseudooption enth�lt Nicht-ASCII-Zeichen");

            valueList = new List<MlfbFehler>();
            // The nine instances already hold ordinals 0 to 8, so this reset does not change any
            // of them.
            nextOrdinal = 0;
            valueList.Add(UNBEKANNT);
            valueList.Add(M_ALPHANUM);
            valueList.Add(M_ZEICHEN_IO);
            valueList.Add(M_9Z_OHNE_O);
            valueList.Add(O_LAENGE);
            valueList.Add(P_LAENGE);
            valueList.Add(O_MEHRFACH);
            valueList.Add(P_MEHRFACH);
            valueList.Add(P_NICHT_ASCII);
        }

        /// <summary>
        /// Only the static constructor calls this, and each call consumes the next ordinal, so
        /// creation order defines ordinal().
        /// </summary>
        private MlfbFehler(string name, InnerEnum innerEnum, int kurzzeichen, string beschreibung)
        {
            this.kurzzeichen = kurzzeichen;
            this.beschreibung = beschreibung;
            nameValue = name;
            ordinalValue = nextOrdinal++;
            innerEnumValue = innerEnum;
        }

        public static MlfbFehler[] values()
        {
            // ToArray builds a new array on each call, so callers cannot change valueList itself.
            return valueList.ToArray();
        }

        public int ordinal()
        {
            return ordinalValue;
        }

        public override string ToString()
        {
            return nameValue;
        }

        /// <summary>
        /// Compares names exactly and case-sensitively in list order; an unknown name such as
        /// "o_laenge" throws ArgumentException whose message is that name.
        /// </summary>
        public static MlfbFehler valueOf(string name)
        {
            foreach (MlfbFehler enumInstance in valueList)
            {
                if (enumInstance.nameValue == name)
                {
                    return enumInstance;
                }
            }
            throw new ArgumentException(name);
        }

        /// <summary>
        /// One member per instance, in the same order, so innerEnumValue can drive a switch.
        /// </summary>
        public enum InnerEnum
        {
            UNBEKANNT,
            M_ALPHANUM,
            M_ZEICHEN_IO,
            M_9Z_OHNE_O,
            O_LAENGE,
            P_LAENGE,
            O_MEHRFACH,
            P_MEHRFACH,
            P_NICHT_ASCII
        }
    }
}

/*
 * Works like an enum with data: eight fixed MlfbFehler2 instances, each pairing a name, an
 * ordinal, an InnerEnum value, a numeric kurzzeichen and a beschreibung text. The static
 * constructor creates them in declaration order and fills valueList, which values and valueOf
 * read. MlfbVorbehandlung2 raises them inside MlfbException2, whose Message is the beschreibung.
 */
using System;
using System.Collections.Generic;

namespace com.siemens.pridarex.logikleser.mlfbvorbehandlung2
{
    public sealed class MlfbFehler2
    {
        public static readonly MlfbFehler2 UNBEKANNT;
        public static readonly MlfbFehler2 M_ZU_KURZ;
        public static readonly MlfbFehler2 M_ZU_LANG;
        public static readonly MlfbFehler2 M_Z_ZUVIEL;
        public static readonly MlfbFehler2 INEXISTENT;
        public static readonly MlfbFehler2 O_UNBEKANNT;
        public static readonly MlfbFehler2 P_UNBEKANNT;
        public static readonly MlfbFehler2 MODELLIERUNGSFEHLER;

        /// <summary>
        /// Holds the instances in declaration order, which is the order values returns.
        /// </summary>
        private static readonly List<MlfbFehler2> valueList;

        public readonly InnerEnum innerEnumValue;
        private readonly string nameValue;
        private readonly int ordinalValue;
        /// <summary>
        /// The private constructor reads this counter; as a static int it starts at 0, so UNBEKANNT
        /// gets ordinal 0 and MODELLIERUNGSFEHLER gets ordinal 7.
        /// </summary>
        private static int nextOrdinal;

        /// <summary>
        /// A numeric code kept apart from the ordinal; M_ZU_KURZ, for instance, has ordinal 1 but
        /// kurzzeichen 211.
        /// </summary>
        public readonly int kurzzeichen;
        public readonly string beschreibung;

        static MlfbFehler2()
        {
            UNBEKANNT = new MlfbFehler2("UNBEKANNT", InnerEnum.UNBEKANNT, 201, "Unbekannter Fehler in der MLFB");
            M_ZU_KURZ = new MlfbFehler2("M_ZU_KURZ", InnerEnum.M_ZU_KURZ, 211, "Die MLFB ist zu kurz");
            M_ZU_LANG = new MlfbFehler2("M_ZU_LANG", InnerEnum.M_ZU_LANG, 212, "Die MLFB ist zu lang");
            M_Z_ZUVIEL = new MlfbFehler2("M_Z_ZUVIEL", InnerEnum.M_Z_ZUVIEL, 213, "Die Angabe -Z ist nur mit Optionen zul�ssig");
            INEXISTENT = new MlfbFehler2("INEXISTENT", InnerEnum.INEXISTENT, 214, "Produkt existiert nicht oder ist nicht im MLFW modelliert");
            O_UNBEKANNT = new MlfbFehler2("O_UNBEKANNT", InnerEnum.O_UNBEKANNT, 215, "Mindestens eine Option ist unbekannt");
            P_UNBEKANNT = new MlfbFehler2("P_UNBEKANNT", InnerEnum.P_UNBEKANNT, 216, "Mindestens eine Pseudooption ist unbekannt");
            MODELLIERUNGSFEHLER = new MlfbFehler2("MODELLIERUNGSFEHLER", InnerEnum.MODELLIERUNGSFEHLER, 9001, "Modellierungsfehler");

            valueList = new List<MlfbFehler2>();
            // All eight instances already hold their ordinals at this point, so this reset leaves
            // them unchanged.
            nextOrdinal = 0;
            valueList.Add(UNBEKANNT);
            valueList.Add(M_ZU_KURZ);
            valueList.Add(M_ZU_LANG);
            valueList.Add(M_Z_ZUVIEL);
            valueList.Add(INEXISTENT);
            valueList.Add(O_UNBEKANNT);
            valueList.Add(P_UNBEKANNT);
            valueList.Add(MODELLIERUNGSFEHLER);
        }

        /// <summary>
        /// Only the static constructor calls this, and each call takes the next ordinal, so
        /// creation order defines ordinal().
        /// </summary>
        private MlfbFehler2(string name, InnerEnum innerEnum, int kurzzeichen, string beschreibung)
        {
            this.kurzzeichen = kurzzeichen;
            this.beschreibung = beschreibung;
            nameValue = name;
            ordinalValue = nextOrdinal++;
            innerEnumValue = innerEnum;
        }

        public static MlfbFehler2[] values()
        {
            // ToArray builds a new array on each call, so callers cannot alter valueList through
            // the result.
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
        /// Linear search by exact, case-sensitive name; "m_zu_kurz" finds nothing and throws
        /// ArgumentException carrying that name.
        /// </summary>
        public static MlfbFehler2 valueOf(string name)
        {
            foreach (MlfbFehler2 enumInstance in valueList)
            {
                if (enumInstance.nameValue == name)
                {
                    return enumInstance;
                }
            }
            throw new ArgumentException(name);
        }

        /// <summary>
        /// Mirrors the instances one to one in the same order, so innerEnumValue can drive a
        /// switch.
        /// </summary>
        public enum InnerEnum
        {
            UNBEKANNT,
            M_ZU_KURZ,
            M_ZU_LANG,
            M_Z_ZUVIEL,
            INEXISTENT,
            O_UNBEKANNT,
            P_UNBEKANNT,
            MODELLIERUNGSFEHLER
        }
    }
}

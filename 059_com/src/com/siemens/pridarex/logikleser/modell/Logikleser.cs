/*
 * Computes a string value for an input code by matching it against regex-guarded logic lines
 * grouped into categories (Kategorie) and layers (Schicht). Modell.getStrings collects one string
 * per category, and each subclass combines them: dividing, taking the maximum or minimum, grading
 * existence, or, in ArtikelModell, rewriting the value into a base part with sorted '+' and '~'
 * options. LogikzeileEinfach returns fixed text. LogikzeileRekursiv gets its value from another
 * model obtained through Modellfabrik. It can first pass the input through a second model and can
 * select one tab-separated column of the result. ToString and getSchichtwerte walk the same
 * category, layer and line structure for display, and getSchichtwerte reports missing or duplicate
 * matches as text instead of throwing.
 */
using com.siemens.pridarex.logikleser.util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace com.siemens.pridarex.logikleser.modell {
    /// <summary>
    /// Turns the string from ZeichenkettenModell into a code made of one base part followed by
    /// deduplicated, sorted '+' options and then '~' options, where a '!'-prefixed option removes
    /// the same option given earlier.
    /// </summary>
    public class ArtikelModell : ZeichenkettenModell {
        internal ArtikelModell(string hierarchie, string attribut, string typ, string beschreibung, List<Kategorie> kategorien, string einheit, string pate) 
                : base(hierarchie, attribut, typ, beschreibung, kategorien, null, null, einheit, null, pate) {
        }
        public override string getWert(string mlfbUndOption) {
            // Tabs, newlines, hyphens and spaces are stripped before any check, so "A-1 +B" is
            // handled as "A1+B".
            string logikzeile = base.getWert(mlfbUndOption).Replace("\t", "").Replace("\n", "").Replace("-", "").Replace(" ", "");
        // A trailing '!' has nothing after it to negate, so it is rejected with code 1.
        if (logikzeile.EndsWith("!", StringComparison.Ordinal)) {
            throw new AllgemeineException(1, "!");
        }

        // Each '!' must be directly followed by '+' or '~', so "A!X" throws code 1; the loop stops
        // one short of the end because a final '!' was already rejected above.
        for (var i = 0; i < logikzeile.Length - 1; i++) {
            if (logikzeile[i] == '!' && logikzeile[i + 1] != '+' && logikzeile[i + 1] != '~') {
                throw new AllgemeineException(1, "!");
            }
        }

        // Inside each pair of '§' marks every '+' and '~' gets a '!' prefix, and the marks
        // themselves are dropped: "A§+B~C§+D" becomes "A!+B!~C+D".
        if (logikzeile.Contains("§")) {
            var output = new StringBuilder();
            var innerhalb = false;
            for (var i = 0; i < logikzeile.Length; i++) {
                var zeichen = logikzeile[i];
                if (zeichen == '§') {
                    innerhalb = !innerhalb;
                }
                else {
                    if (innerhalb) {
                        if (zeichen == '!') {
                            continue; // wird in der folgenden Runde behandelt
                        }
                        // Reading the raw previous character lets a '!' skipped above prevent a
                        // second prefix, so "!+" inside a section stays "!+" rather than becoming
                        // "!!+".
                        var vorherigeZeichen = '-';
                        if (i > 0) {
                            vorherigeZeichen = logikzeile[i - 1];
                        }
                        if (zeichen == '+' || zeichen == '~') {
                            if (vorherigeZeichen != '!') {
                                output.Append('!');
                            }
                        }
                    }
                    output.Append(zeichen);
                }
            }
            logikzeile = output.ToString();
        }

        // Placeholders are filled from the caller's own code. <M> is its base part, <O> its '+'
        // options, <P> its '~' options, and <N> is <O> with its '+' signs removed.
        if (logikzeile.Contains("<")) {
            // The caller's code is cut into tokens in front of each '+', '~' and '!', and "!#" is
            // collapsed so a '!' stays attached to its sign: "X+A!+B~C" becomes "X#+A#!+B#~C",
            // giving the tokens X, +A, !+B, ~C.
            var optionUmgeschrieben = mlfbUndOption
                .Replace("+", "#+")
                .Replace("~", "#~")
                .Replace("!", "#!")
                .Replace("!#", "!");
            var optionenSplit = Zeichenkette.teilen(optionUmgeschrieben, "#", true);
            var optionenMitPlus = new StringBuilder();
            var optionenMitTilde = new StringBuilder();
            var ergebnis = "";
            // '+' and '!+' tokens go to the plus group and '~' and '!~' tokens to the tilde group,
            // in input order. Any other token becomes the base part, and the last such token wins.
            // A '!' token followed by any other character is dropped.
            foreach (var s2 in optionenSplit) {
                if (s2[0] == '+') {
                    optionenMitPlus.Append(s2);
                }
                else if (s2[0] == '~') {
                    optionenMitTilde.Append(s2);
                }
                else if (s2[0] == '!') {
                    if (s2[1] == '+') {
                        optionenMitPlus.Append(s2);
                    }
                    else if (s2[1] == '~') {
                        optionenMitTilde.Append(s2);
                    }
                }
                else {
                    ergebnis = s2;
                }
            }
            // Alle Optionen
            logikzeile = logikzeile.Replace("<M>", ergebnis)
                .Replace("<N>", optionenMitPlus.ToString().Replace("+", ""))
                .Replace("<O>",optionenMitPlus.ToString()).Replace("<P>",optionenMitTilde.ToString());
            // Teilstrings <M1>, <M2>, ...
            if (Regex.IsMatch(logikzeile, @".*<M\d*.*")) {
                // Each pass fills the first "<Mk>" with the k-th character (1-based) of the base
                // part. With base "ABCD", "<M2>" becomes "B".
                while (true) {
                    int anfang = logikzeile.IndexOf("<M", StringComparison.Ordinal) + 2;
                    // IndexOf returns -1 when no "<M" is left, so anfang is exactly 1 then and the
                    // loop ends.
                    if (anfang == 1) {
                        break;
                    }
                    // This is the first '>' anywhere in the line, so a '>' standing before the
                    // next "<M" gives ende < anfang and throws code 1.
                    int ende = logikzeile.IndexOf(">", StringComparison.Ordinal);
                    if (ende < anfang) {
                        throw new AllgemeineException(1, ">");
                    }
                    String indizeString = logikzeile.Substring(anfang, ende - anfang);
                    // int.Parse throws a FormatException if the text between "<M" and ">" is not
                    // an integer.
                    int indizeZahl = int.Parse(indizeString);
                    string ganzesZeichen;
                    try {
                        // An index of 0 or past the end of the base part throws, and the catch
                        // turns that into an empty string; with base "AB", "<M5>" is removed.
                        char c = ergebnis[indizeZahl - 1];
                        ganzesZeichen = c.ToString();
                    }
                    catch (Exception) {
                        ganzesZeichen = "";
                    }
                    // Replace fills every occurrence of this exact placeholder, so a repeated
                    // "<M2>" is resolved in one pass.
                    logikzeile = logikzeile.Replace("<M" + indizeString + ">", ganzesZeichen);
                }
            }
        }

        // The resolved logic line is tokenized the same way as the caller's code above.
        var optionListe = Zeichenkette.teilen(logikzeile
            .Replace("+", "#+")
            .Replace("~", "#~")
            .Replace("!", "#!")
            .Replace("!#", "!"), "#", true);
        // The sets drop duplicate options. Removal depends on order: in "X+A+B!+A", "!+A" removes
        // the earlier "+A", giving "X+B", while a later "+A" would add it again.
        var plusListe = new HashSet<string>();
        var tildeListe = new HashSet<string>();
        var ergebnis_ = "";
        foreach (var s in optionListe) {
            if (s.Length == 0) {
                continue;
            }
            if (s[0] == '+') {
                plusListe.Add(s);
                continue;
            }
            if (s[0] == '~') {
                tildeListe.Add(s);
                continue;
            }
            if (s[0] == '!') {
                if (s[1] == '+') {
                    plusListe.Remove(s[1..]);
                    continue;
                }
                if (s[1] == '~') {
                    tildeListe.Remove(s[1..]);
                    continue;
                }
                continue;
            }
            // Any token without a sign replaces the base part, so the last base segment in the
            // line wins.
            ergebnis_ = s;
        }
        var plusListeSortiert = new List<string>(plusListe);
        // Sorting makes the output independent of option order, and '+' options always come before
        // '~' options: "X~B+C+A" returns "X+A+C~B".
        plusListeSortiert.Sort();
        var tildeListeSortiert = new List<string>(tildeListe);
        tildeListeSortiert.Sort();

        var rueckgabe = new StringBuilder(ergebnis_);
        foreach (var string_ in plusListeSortiert) {
            rueckgabe.Append(string_);
        }
        foreach (var string_ in tildeListeSortiert) {
            rueckgabe.Append(string_);
        }
        return rueckgabe.ToString();
        }
    }

    /// <summary>
    /// Divides the first category's value by each later one in order: "12", "3", "2" give 2. A
    /// category with no value throws NichtDefiniertException, and a zero divisor throws code 8.
    /// </summary>
    public class DividierModell : Modell {
        internal DividierModell(string hierarchie, string attribut, string typ, string beschreibung, List<Kategorie> kategorien, string einheit, string pate) 
                : base(hierarchie, attribut, typ, beschreibung, kategorien, einheit, pate) {
        }
        public override string getWert(string mlfbUndOption) {
            var wert = getStrings(mlfbUndOption);
            if (wert[0] == null) {
                throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
            }
            double value = string2double(wert[0]);
            for (var i = 1; i < wert.Length; i++) {
                if (wert[i] == null) {
                    throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
                }
                double x = string2double(wert[i]);
                if (x == 0) {
                    throw new AllgemeineException(8, hierarchie + attribut + "(" + mlfbUndOption + ")");
                }
                value /= x;
            }
            return value.ToString();
        }
    }
    
    /// <summary>
    /// Grades category values that must each be 1, 2 or 3. Any missing, unparsable or other value
    /// returns "0". Otherwise the highest grade wins: "1","2","1" gives "2", and "2","3" gives "3".
    /// With no categories the loop never runs, so the result is "1".
    /// </summary>
    public class ExistenzModell : Modell {
        internal ExistenzModell(string hierarchie, string attribut, string typ, string beschreibung, List<Kategorie> kategorien, string einheit, string pate) 
                : base(hierarchie, attribut, typ, beschreibung, kategorien, einheit, pate) {
        }
        public override string getWert(string mlfbUndOption) {
            var wert = getStrings(mlfbUndOption);
            bool hatZwei = false;
            bool hatDrei = false;
            foreach (string s in wert) {
                if (s == null) {
                    return "0";
                }

                double x;
                try {
                    x = string2double(s);
                }
                catch (Exception) {
                    return "0";
                }
                if (x == 1) {
                    continue;
                }
                if (x == 2) {
                    hatZwei = true;
                }
                else if (x == 3) {
                    hatDrei = true;
                }
                else {
                    return "0";
                }
            }
            if (hatDrei) {
                return "3";
            }

            if (hatZwei) {
                return "2";
            }

            return "1";
        }
    }

    /// <summary>
    /// A named group of layers; getStrings searches its layers from the last to the first, and
    /// CompareTo orders categories by name with an ordinal comparison.
    /// </summary>
    public class Kategorie : IComparable<Kategorie> {
        public string name;
        public List<Schicht> schichten;
        public Kategorie(string name) {
            this.name = name;
            schichten = new List<Schicht>();
        }
        public virtual int CompareTo(Kategorie o) {
            return string.Compare(name, o.name, StringComparison.Ordinal);
        }
    }

    /// <summary>
    /// One rule: muster decides whether the line applies to an input code, getZeilenwert gives its
    /// value, and getRohwert gives the text shown by Modell.ToString.
    /// </summary>
    public abstract class Logikzeile {
        public Regex muster;
        protected Logikzeile() {
        }
        internal abstract string getRohwert();
        public abstract string getZeilenwert(string mlfbUndOption);
    }

    /// <summary>
    /// Returns the same stored text for every input that matches its pattern.
    /// </summary>
    public class LogikzeileEinfach : Logikzeile {
        private String wert;
        public LogikzeileEinfach(string muster, string wert) {
            try {
                this.muster = new Regex(muster);
            }
            catch (Exception) {
                // The error text shows the pattern after the same ',', '*' and '+' rewriting that
                // Modell.ToString applies.
                throw new UnladbarException(10,
                    muster.Replace("\\w", ",").Replace(".*", "*").Replace("\\+", "+"));
            }
            this.wert = wert;
        }
        internal override string getRohwert() {
            return wert;
        }
        public override string getZeilenwert(string mlfbUndOption) {
            return wert;
        }
    }

    /// <summary>
    /// Takes its value from a target model (baumteil), optionally evaluated on a value produced
    /// from the input by a second model (masterdatenverwaltung), and optionally cut down to one
    /// column.
    /// </summary>
    public class LogikzeileRekursiv : Logikzeile {
        private Modell baumteil;
        private String attribut;
        private Modell masterdatenverwaltung;
        private string masterdatenFeld;
        private string rohwert;
        internal override string getRohwert() {
        return rohwert;
        }
        /// <summary>
        /// Shared by both constructor paths; an invalid pattern becomes an UnladbarException with
        /// code 10.
        /// </summary>
        private void setzen(string muster, Modell baumteil, string attribut, Modell masterdatenverwaltung,
            string masterdatenFeld) {
            try {
                this.muster = new Regex(muster);
            }
            catch (Exception) {
                throw new UnladbarException(10,
                    muster.Replace("\\w", ",").Replace(".*", "*").Replace("\\+", "+"));
            }
            this.baumteil = baumteil;
            this.attribut = attribut;
            this.masterdatenverwaltung = masterdatenverwaltung;
            this.masterdatenFeld = masterdatenFeld;
        }
        /// <summary>
        /// Spaces and tabs are removed, then everything from the first "----" to the last
        /// "----&gt;" is cut away and the rest is read as the target path. With
        /// "----../M.F----&gt;T/U.V", the path "T/U.V" gives the prefix "T/", the model name "U"
        /// and the column "V". The prefix is appended to hierarchie and passed through
        /// Modellfabrik.RemovePointPointMethode.
        /// </summary>
        public LogikzeileRekursiv(string muster, string wert, string hierarchie, Modellfabrik mf) {
            wert = wert.Replace(" ", "").Replace("\t", "");
            rohwert = wert;
            string[] split = Regex.Replace(wert, "----.*---->", "").Split('/');
            var fussdasNeu = new StringBuilder("");
            for (var i = 0; i < split.Length - 1; i++) {
                fussdasNeu.Append(split[i]);
                fussdasNeu.Append("/");
            }
            string pfad = split[^1];
            string attribut = null;
            string[] splitAttribut = Zeichenkette.teilen(pfad, "\\.", true);
            if (splitAttribut.Length > 1) {
                pfad = splitAttribut[0];
                attribut = splitAttribut[1];
            }
            string hierarchieAusWert = Modellfabrik.RemovePointPointMethode(hierarchie + fussdasNeu);
            // An empty part between the arrows names no second model, so masterdatenverwaltung
            // stays null and the input code reaches the target unchanged.
            if (wert.StartsWith("-------->", StringComparison.Ordinal)) {
                setzen(muster, mf.@get(hierarchieAusWert + pfad), attribut, null, null);
                return;
            }
            // The text between the first "----" and "---->" is parsed like the target path. In the
            // example above, "../M.F" gives the prefix "../", the model "M" and the column "F".
            try {
                string[] umgeschrieben = Regex.Replace(wert.ReplaceFirst("----", ""), "---->.*", "").Split('/');
                var fussdasNeuUmgeschrieben = new StringBuilder("");
                for (var i = 0; i < umgeschrieben.Length - 1; i++) {
                    fussdasNeuUmgeschrieben.Append(umgeschrieben[i]);
                    fussdasNeuUmgeschrieben.Append("/");
                }
                string pfadAud = umgeschrieben[^1];
                string attributAud = null;
                string[] pfadAudSplit = Zeichenkette.teilen(pfadAud, "\\.", true);
                if (pfadAudSplit.Length > 1) {
                    pfadAud = pfadAudSplit[0];
                    attributAud = pfadAudSplit[1];
                }
                string hierarchieAusAud = Modellfabrik.RemovePointPointMethode(hierarchie + fussdasNeuUmgeschrieben);
                setzen(muster, mf.@get(hierarchieAusWert + pfad), attribut, mf.@get(hierarchieAusAud + pfadAud), attributAud);
            }
            catch (UnladbarException e) {
                throw e;
            }
            catch (Exception e) {
                throw new AllgemeineException(2, e.Message);
            }
        }
        /// <summary>
        /// Without a second model the input goes through unchanged. A second model without a column
        /// yields its whole value. With a column, only that tab-separated field of the second
        /// model's value is used.
        /// </summary>
        private string getEingabe(string mlfbUndOption) {
            if (mlfbUndOption == null) {
                throw new AllgemeineException(3, null);
            }
            string rueckgabe;
            if (masterdatenverwaltung == null) {
                rueckgabe = mlfbUndOption;
            }
            else if (masterdatenFeld == null) {
                rueckgabe = masterdatenverwaltung.getWert(mlfbUndOption);
            }
            else {
                // The column is looked up by name in the second model's tab-separated header; if
                // the last entry is reached without a match, code 4 is thrown.
                var kopf = Zeichenkette.teilen(masterdatenverwaltung.Tabellenkopf, "\t", true);
                int index = 0;
                while (true) {
                    if (kopf[index].Equals(masterdatenFeld)) {
                        break;
                    }
                    if (index == kopf.Length - 1) {
                        throw new AllgemeineException(4,
                            masterdatenverwaltung.hierarchie + masterdatenverwaltung.attribut + "." + masterdatenFeld);
                    }
                    index++;
                }
                rueckgabe = Zeichenkette.teilen(masterdatenverwaltung.getWert(mlfbUndOption), "\t", true)[index];
            }
            return rueckgabe;
        }
        /// <summary>
        /// Evaluates the target model on the derived input. If a column is named, that field is
        /// taken from every newline-separated row, and rows too short keep their place as empty
        /// lines. With header "A\tB", result "1\t2\n3" and column "B", the value is "2\n".
        /// </summary>
        public override string getZeilenwert(string mlfbUndOption) {
            string ergebnis = baumteil.getWert(getEingabe(mlfbUndOption));
            if (attribut == null) { // keine Spezifikation einer Spalte -> Ergebnis umfasst alle Spalten
                return ergebnis;
            }
            var kopf_ = Zeichenkette.teilen(baumteil.Tabellenkopf, "\t", true);
            int index_ = 0;
            while (true) {
                if (kopf_[index_].Equals(attribut)) {
                    break;
                }
                if (index_ == kopf_.Length - 1) {
                    throw new AllgemeineException(4,
                        baumteil.hierarchie + baumteil.attribut + "." + attribut);
                }
                index_++;
            }
            var rueckgabe = new StringBuilder();
            foreach (var zeile in Zeichenkette.teilen(ergebnis, "\n", true)) {
                try {
                    rueckgabe.Append(Zeichenkette.teilen(zeile, "\t", true)[index_]);
                }
                catch (IndexOutOfRangeException) {
                }
                rueckgabe.Append("\n");
            }
            string rueckgabe_ = rueckgabe.ToString();
            // Only the single trailing newline added by the loop is removed, so the empty lines
            // for short rows stay in place.
            if (rueckgabe_.EndsWith("\n", StringComparison.Ordinal)) {
                rueckgabe_ = rueckgabe_.Substring(0, rueckgabe_.Length - 1);
            }
            return rueckgabe_;
        }
    }
    
    /// <summary>
    /// Returns the largest numeric category value: "3", "7", "5" give "7". Any missing value throws
    /// NichtDefiniertException.
    /// </summary>
    public class MaximumModell : Modell {
        internal MaximumModell(string hierarchie, string attribut, string typ, string beschreibung, List<Kategorie> kategorien, string einheit, string pate) 
                : base(hierarchie, attribut, typ, beschreibung, kategorien, einheit, pate) {
        }
        public override string getWert(string mlfbUndOption) {
            var wert = getStrings(mlfbUndOption);
            if (wert[0] == null) {
                throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
            }
            var value = string2double(wert[0]);
            for (var i = 1; i < wert.Length; i++) {
                var s = wert[i];
                if (s == null) {
                    throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
                }
                var x = string2double(s);
                if (value < x) {
                    value = x;
                }
            }
            return value.ToString();
        }
    }
    
    /// <summary>
    /// Thrown by getStrings when one input code matches more than one line of the same layer.
    /// </summary>
    public class MehrfachDefiniertException : Exception {
        public MehrfachDefiniertException(string hinweis) : base("Mehrfach definiert: " + hinweis) {
        }
    }
    
    /// <summary>
    /// Returns the smallest numeric category value: "3", "7", "5" give "3". Any missing value
    /// throws NichtDefiniertException.
    /// </summary>
    public class MinimumModell : Modell {
        internal MinimumModell(string hierarchie, string attribut, string typ, string beschreibung, List<Kategorie> kategorien, string einheit, string pate) 
                : base(hierarchie, attribut, typ, beschreibung, kategorien, einheit, pate) {
        }
        public override string getWert(string mlfbUndOption) {
            var wert = getStrings(mlfbUndOption);
            if (wert[0] == null) {
                throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
            }
            double value = string2double(wert[0]);
            for (var i = 1; i < wert.Length; i++) {
                if (wert[i] == null) {
                    throw new NichtDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
                }
                double x = string2double(wert[i]);
                if (value > x) {
                    value = x;
                }
            }
            return value.ToString();
        }
    }
    
    /// <summary>
    /// Base of all models: holds the category, layer and line structure and the descriptive texts,
    /// and leaves the combination of the per-category strings to getWert in each subclass.
    /// </summary>
    public abstract class Modell {
        public String hierarchie;
        public String attribut;
        private String modelltyp;
        private String beschreibung;
        protected internal String einheit;
        protected internal String pate;
        protected internal List<Kategorie> kategorien;
        public abstract string getWert(string mlfbUndOption);
        protected internal Modell(string hierarchie, string attribut, string modelltyp, string beschreibung, List<Kategorie> kategorien, string einheit,
                string pate) {
            this.hierarchie = hierarchie;
            this.attribut = attribut;
            this.modelltyp = modelltyp;
            this.beschreibung = beschreibung;
            this.kategorien = kategorien;
            this.einheit = einheit;
            this.pate = pate;
        }
        /// <summary>
        /// Returns one entry per category in list order, null where no layer matches. A null or
        /// empty input code throws.
        /// </summary>
        protected internal virtual string[] getStrings(string mlfbUndOption) {
            if (mlfbUndOption == null || mlfbUndOption.Length == 0) {
                throw new NichtDefiniertException("MLFB fehlt");
            }
            var rueckgabe = new string[kategorien.Count];
            for (var i = 0; i < kategorien.Count; i++) {
                var k = kategorien[i];
                var gefunden = false;
                // Layers are searched from the last to the first, and the !gefunden condition
                // stops at the first layer with a match, so later layers override earlier ones.
                for (var j = k.schichten.Count - 1; j >= 0 && !gefunden; j--) {
                    var s = k.schichten[j];
                    for (var z = 0; z < s.zeilen.Count; z++) {
                        var zeile = s.zeilen[z];
                        if (zeile.muster.IsMatch(mlfbUndOption)) {
                            // Only the remaining lines of the same layer are checked for a second
                            // match; lines in other layers are never compared.
                            z++;
                            for (; z < s.zeilen.Count; z++) {
                                if (s.zeilen[z].muster.IsMatch(mlfbUndOption)) {
                                    throw new MehrfachDefiniertException(hierarchie + attribut + "(" + mlfbUndOption + ")");
                                }
                            }
                            rueckgabe[i] = zeile.getZeilenwert(mlfbUndOption);
                            gefunden = true;
                            break;
                        }
                    }
                }
            }
            return rueckgabe;
        }
        /// <summary>
        /// double.Parse follows the current culture, as does the double.ToString used by the
        /// subclasses. Any parse failure, including a null string, becomes code 5 carrying the
        /// string.
        /// </summary>
        protected internal static double string2double(string s) {
            try {
                return double.Parse(s);
            }
            catch (Exception) {
                throw new AllgemeineException(5, s);
            }
        }
        public virtual string Beschreibung => beschreibung;

        /// <summary>
        /// Returns null here; LogikzeileRekursiv reads this as a tab-separated header whenever a
        /// column is named.
        /// </summary>
        public virtual string Tabellenkopf => null;

        public virtual string Einheit => einheit;

        public virtual string Pate => pate;

        /// <summary>
        /// With no unit the value is returned as is. Without an inner separator, trenner and the
        /// unit are appended once. With one, values and units are paired by position: "5;7" with
        /// units "mm;", trenner " " and separator ";" gives "5 mm;7". Any failure becomes code 6.
        /// </summary>
        public static string getWertUndEinheit(string wert, string trenner, string einheit, string internerTrenner) {
            try {
                if (einheit == null || einheit.Equals("")) {
                    return wert;
                }
                if (internerTrenner != null) {
                    var werteAlt = Zeichenkette.teilen(wert, internerTrenner, true);
                    var einheitenAlt = Zeichenkette.teilen(einheit, internerTrenner, true);
                    var werteNeu = new StringBuilder();
                    for (var i = 0; i < werteAlt.Length; i++) {
                        werteNeu.Append(werteAlt[i]);
                        if (i < einheitenAlt.Length && !einheitenAlt[i].Equals("")) {
                            werteNeu.Append(trenner);
                            werteNeu.Append(einheitenAlt[i]);
                        }
                        if (i < werteAlt.Length - 1) {
                            werteNeu.Append(internerTrenner);
                        }
                    }
                    return werteNeu.ToString();
                }
                return wert + trenner + einheit;
            }
            catch (Exception e) {
                throw new AllgemeineException(6, e.Message);
            }
        }
        /// <summary>
        /// Logic rows have the form "category|layer&lt;TAB&gt;pattern&lt;TAB&gt;raw value". The '|'
        /// appears only for a named layer, and newlines are escaped so each rule stays on one row.
        /// </summary>
        public override string ToString() {
            var rueckgabe = new StringBuilder("Hierarchy:\t" + hierarchie + "\n");
            rueckgabe.Append("Attribute:\t" + attribut + "\n");
            rueckgabe.Append("Type:\t" + modelltyp + "\n");
            if (beschreibung != null) {
                rueckgabe.Append("Description:\t" + beschreibung.Replace("\n", "\\n") + "\n");
            }
            if (einheit != null) {
                rueckgabe.Append("Unit:\t" + einheit.Replace("\n", "\\n") + "\n");
            }
            if (pate != null) {
                rueckgabe.Append("Responsible:\t" + pate.Replace("\n", "\\n") + "\n");
            }
            rueckgabe.Append("Logic:\n");
            var logiktext = new StringBuilder();
            foreach (Kategorie k in kategorien) {
                foreach (Schicht s in k.schichten) {
                    foreach (Logikzeile z in s.zeilen) {
                        // Patterns are shown with "\w" as ',', ".*" as '*' and "\+" as '+'.
                        String muster = z.muster.ToString().Replace("\\w", ",").Replace(".*", "*").Replace("\\+", "+");
                        String hinweis = "";
                        if (!s.name.Equals("")) {
                            hinweis = "|";
                        }
                        logiktext.Append(k.name + hinweis + s.name);
                        logiktext.Append("\t");
                        logiktext.Append(muster);
                        logiktext.Append("\t");
                        logiktext.Append(z.getRohwert().Replace("\n", "\\n"));
                        logiktext.Append("\n");
                    }
                }
            }
            rueckgabe.Append(logiktext);
            return rueckgabe.ToString();
        }
        /// <summary>
        /// Returns one [name, value] pair per layer, in category and layer order. Unlike
        /// getStrings, it evaluates every layer, does not stop at the first match and does not
        /// throw on duplicates.
        /// </summary>
        public virtual string[][] getSchichtwerte(string mlfbUndOption) {
            var anzahl = 0;
            foreach (Kategorie k in kategorien) {
                anzahl += k.schichten.Count;
            }
            var rueckgabe = new string[anzahl][];
            for (var i = 0; i < anzahl; i++) {
                rueckgabe[i] = new string[2];
            }
            var index = 0;
            foreach (Kategorie k in kategorien) {
                foreach (Schicht s in k.schichten) {
                    var hinweis = "";
                    if (!s.name.Equals("")) {
                        hinweis = "|";
                    }
                    rueckgabe[index][0] = k.name + hinweis + s.name;
                    var z = 0;
                    foreach (Logikzeile zeile in s.zeilen) {
                        if (zeile.muster.IsMatch(mlfbUndOption)) {
                            // The three listed exception types become error text in the value
                            // slot; any other exception from a line propagates.
                            try {
                                rueckgabe[index][1] = zeile.getZeilenwert(mlfbUndOption);
                            }
                            catch (NichtDefiniertException e) {
                                rueckgabe[index][1] = "> FEHLER!   Nicht definiert im rekursivem Modell: " + e.Message + " <";
                            }
                            catch (MehrfachDefiniertException e) {
                                rueckgabe[index][1] = "> FEHLER!   Mehrfach definiert im rekursivem Modell: " + e.Message + " <";
                            }
                            catch (AllgemeineException e) {
                                rueckgabe[index][1] = "> FEHLER!   Syntaxfehler im rekursivem Modell: " + e.Message + " <";
                            }
                            z++;
                        }
                    }
                    // The match count overrides any stored value: no match gives "> Nicht
                    // definiert <", and more than one gives "> Mehrfach definiert <".
                    if (z == 0) {
                        rueckgabe[index][1] = "> Nicht definiert <";
                    }
                    else if (z > 1) {
                        rueckgabe[index][1] = "> Mehrfach definiert <";
                    }
                    index++;
                }
            }
            return rueckgabe;
        }
    }
}

using com.siemens.pridarex.logikleser.util;
using System.Text;

namespace com.siemens.pridarex.logikleser.modell;

/// 
/// Stellt die einzige �ffentliche Quelle in diesem Package zur Verf�gung, um Modelle zu erzeugen.
/// Zus�tzlich erm�glicht die Klasse die Ermittlung des Attributsnetzes einer Hierarchie oder eines Attributes.
/// ACHTUNG: Diese Klasse ist nicht auf Threadsicherheit ausgelegt.
/// 

public class Modellfabrik
{
    /// 
    /// Datenquelle: Zur�ckgestellte Modelle aus dem Pufferspeicher
    /// 
    public const int PUFFERSPEICHER = 0;

    /// 
    /// Datenquelle: Textdatei
    /// 
    public const int TEXTDATEI = 1;

    /// 
    /// Datenquelle ist eine Ressource?
    /// 
    public const int RESSOURCE = 2;

    private int datenquellentyp;
    private string mlfwPfad;
    private System.Collections.Generic.Dictionary<string, Modell> modelle = new System.Collections.Generic.Dictionary<string, Modell>();

    /// 
    /// Konstruktor
    /// 
    /// 
    /// Die �ber die Konstante zu w�hlende Datenquelle\: PUFFERSPEICHER
    /// 
    public Modellfabrik(int datenquellentyp)
    {
        // Only the cache source is accepted here; text file and resource sources need a path and
        // must use the two-argument constructor.
        if (datenquellentyp != PUFFERSPEICHER)
        {
            throw new System.ArgumentException("Ein MLFW-Pfad wird ben�tigt");
        }
        this.datenquellentyp = datenquellentyp;
    }

    /// 
    /// Konstruktor
    /// 
    /// 
    /// Die �ber eine Konstante zu w�hlende Datenquelle\: TEXTDATEI || RESSOURCE
    ///
    /// 
    /// Der Pfad, an dem die Modelle shemalos zu finden sind\:
    /// Beispiel: "D\:/MLFW/..." || "MLFW/..."
    /// 
    public Modellfabrik(int datenquellentyp, string mlfwPfad)
    {
        // The path is kept for every non-cache source, including unknown type numbers, which only
        // fail later when Modellrohinfos rejects them.
        this.datenquellentyp = datenquellentyp;
        if (datenquellentyp != PUFFERSPEICHER)
        {
            this.mlfwPfad = mlfwPfad;
        }
    }

    /// 
    /// L�scht den Pufferspeicher; alle zur�ckgelegten Modelle werden verworfen.
    /// 
    public virtual void pufferspeicherLeeren()
    {
        // A fresh dictionary replaces the old one, so models already handed out stay usable but
        // are no longer found by get.
        modelle = new System.Collections.Generic.Dictionary<string, Modell>();
    }

    /// 
    /// Liest das Attributsmodell aus der Quelle ein (Pufferspeicher, Textdatei oder Ressource) und stellt es unter
    /// angegebenem Namen zur Verf�gung;
    /// falls unter gleichem Namen im Pufferspeicher
    /// bereits ein anderes Modell eingetragen ist, wird dieses zur�ckgegeben.
    /// KOMMENTAR:\:

    /// (1) Static kann nicht verwendet werden, da den Modellen abh�ngig von ihrem Typ gesonderte Eigenschaften zugewiesen werden m�ssen
    /// (Nutzung des Poolings in Diagnose schwierig).

    /// (2) In der Datenbank wird die Hierarchie immer mit "/" am Ende gespeichert;
    /// um mehrfache Eintr�ge wie "Hierarchie" und "Hierarchie/" zu verhindern, wird ein beendender Slash immer am Methodenanfang angeh�ngt.

    /// (3) Wird bei <code>get</code> der Wert <code>null</code> zur�ckgegeben, so konnte das Modell nicht eingelesen werden.
    /// Dies passiert, wenn beispielsweise auf das Modell zugegriffen wird, ohne dass es vorher �ber <code>put</code> in den Cache geladen wurde.

    /// @param hierarchie Hierarchie
    /// @param attribut   Attributsname
    /// @return Das angeforderte Attributsmodell, oder <code>null</code>, falls dieses nicht eingelesen werden konnte.
    /// 
    public virtual Modell get(string hierarchieUndAttribut)
    {
        // The last path segment is the attribute and everything before it becomes the hierarchy
        // with a trailing slash, e.g. "a/b/attr" gives "a/b/" and "attr".
        string[] split = Zeichenkette.teilen(hierarchieUndAttribut, "/", true);
        StringBuilder hierarchie = new StringBuilder("");
        for (int i = 0; i < (split.Length - 1); i++)
        {
            hierarchie.Append(split[i]);
            hierarchie.Append("/");
        }
        return get(hierarchie.ToString(), split[split.Length - 1]);
    }

    /// 
    /// Liest das Attributsmodell aus der Quelle ein (Pufferspeicher, Textdatei oder Ressource) und stellt es unter
    /// angegebenem Namen zur Verf�gung;
    /// falls unter gleichem Namen im Pufferspeicher
    /// bereits ein anderes Modell eingetragen ist, wird dieses zur�ckgegeben.
    /// KOMMENTAR:\:

    /// (1) Static kann nicht verwendet werden, da den Modellen abh�ngig von ihrem Typ gesonderte Eigenschaften zugewiesen werden m�ssen
    /// (Nutzung des Poolings in Diagnose schwierig).

    /// (2) In der Datenbank wird die Hierarchie immer mit "/" am Ende gespeichert;
    /// um mehrfache Eintr�ge wie "Hierarchie" und "Hierarchie/" zu verhindern, wird ein beendender Slash immer am Methodenanfang angeh�ngt.

    /// (3) Wird bei <code>get</code> der Wert <code>null</code> zur�ckgegeben, so konnte das Modell nicht eingelesen werden.
    /// Dies passiert, wenn beispielsweise auf das Modell zugegriffen wird, ohne dass es vorher �ber <code>put</code> in den Cache geladen wurde.

    /// @param hierarchie Hierarchie
    /// @param attribut   Attributsname
    /// @return Das angeforderte Attributsmodell, oder <code>null</code>, falls dieses nicht eingelesen werden konnte.
    /// 
    public virtual Modell get(string hierarchie, string attribut)
    {
        // Appending the slash first means "Hierarchie" and "Hierarchie/" map to the same cache
        // key; an empty hierarchy stays empty so top-level attributes are keyed by name alone.
        if ((hierarchie.Length != 0) && (!hierarchie.EndsWith("/", System.StringComparison.Ordinal)))
        {
            hierarchie = hierarchie + "/";
        }
        Modell modell;
        modelle.TryGetValue(hierarchie + attribut, out modell);
        if (modell != null)
        {
            return modell;
        }
        // On a cache miss the raw info is read from the source; for the cache-only source this
        // constructor throws NOT_IN_CACHE, so get never returns null there.
        Modellrohinfos modellrohinfos = new Modellrohinfos(datenquellentyp, mlfwPfad, hierarchie, attribut);

        return this.GetModell(hierarchie, attribut, modellrohinfos);
    }

    private Modell GetModell(string hierarchie, string attribut, Modellrohinfos modellrohinfos)
    {
        // A model without logic lines is rejected before any model object is built or cached.
        if (modellrohinfos.logik.Count == 0)
        {
            throw new UnladbarException(UnladbarException.NO_LOGIC, hierarchie + attribut);
        }

        // Categories are built before the type switch so that a malformed logic line fails loading
        // even for an unknown model type.
        System.Collections.Generic.List<Kategorie> kategorien = ErzeugeKategorien(modellrohinfos, this);

        Modell modell;
        // Type names are compared case-sensitively, so "string" or "max" end in
        // UNKNOWN_MODEL_TYPE.
        if (modellrohinfos.modelltyp.Equals("String"))
        {
            modell = new ZeichenkettenModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.tabellenkopf, modellrohinfos.einheit, modellrohinfos.nichtdefiniertwert, modellrohinfos.zeilentrenner, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Existence"))
        {
            modell = new ExistenzModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("MLFB"))
        {
            modell = new ArtikelModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.nichtdefiniertwert, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Max"))
        {
            modell = new MaximumModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Min"))
        {
            modell = new MinimumModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Add"))
        {
            modell = new AddierModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Mul"))
        {
            modell = new MultiplizierModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else if (modellrohinfos.modelltyp.Equals("Div"))
        {
            modell = new DividierModell(hierarchie, attribut, modellrohinfos.modelltyp, modellrohinfos.beschreibung, kategorien, modellrohinfos.einheit, modellrohinfos.pate);
        }
        else
        {
            throw new UnladbarException(UnladbarException.UNKNOWN_MODEL_TYPE, modellrohinfos.modelltyp);
        }

        // Only a fully built model reaches the cache; any exception above leaves the cache
        // unchanged.
        modelle[hierarchie + attribut] = modell;
        return modell;
    }

    /// <summary>
    /// Groups logic lines into categories and layers; the first tab-separated field names
    /// "Kategorie" or "Kategorie|Schicht", the second is the order-code pattern.
    /// </summary>
    internal static System.Collections.Generic.List<Kategorie> ErzeugeKategorien(Modellrohinfos rohinfos, Modellfabrik modellfabrik)
    {
        try
        {
            System.Collections.Generic.List<Kategorie> kategorien = new System.Collections.Generic.List<Kategorie>();
            System.Collections.Generic.Dictionary<string, Kategorie> kategorienSammlung = new System.Collections.Generic.Dictionary<string, Kategorie>();
            System.Collections.Generic.Dictionary<string, Schicht> schichtenSammlung = new System.Collections.Generic.Dictionary<string, Schicht>();
            foreach (string logikzeile in rohinfos.logik)
            {
                string[] split2 = Zeichenkette.teilen(logikzeile, "\t", true);
                if (split2.Length < 2)
                {
                    throw new UnladbarException(UnladbarException.LOGIC_LINE_ERROR, logikzeile);
                }

                // At most one '|' is allowed in the name field; two or more end in
                // CATEGORIE_ERROR.
                int z2 = 0;
                foreach (char c in split2[0].ToCharArray())
                {
                    if (c == '|')
                    {
                        z2++;
                    }
                }
                string kategorieName;
                string schichtName;
                if (z2 == 0)
                {
                    kategorieName = split2[0];
                    schichtName = "";
                }
                else if (z2 == 1)
                {
                    string[] subsplit = Zeichenkette.teilen(split2[0], "\\|", true);
                    if (subsplit.Length == 0)
                    {
                        kategorieName = "";
                        schichtName = "";
                    }
                    else if (subsplit.Length == 1)
                    {
                        kategorieName = subsplit[0];
                        schichtName = "";
                    }
                    else
                    {
                        kategorieName = subsplit[0];
                        schichtName = subsplit[1];
                    }
                }
                else
                {
                    throw new UnladbarException(UnladbarException.CATEGORIE_ERROR, logikzeile);
                }

                Schicht schicht;
                // The key joins category and layer with '|', which cannot occur inside either name
                // because the split above removed it, so keys stay unique.
                schichtenSammlung.TryGetValue(kategorieName + "|" + schichtName, out schicht);
                if (schicht == null) //Schicht noch nicht vorhanden
                {
                    // Categories and layers are created in order of first appearance and
                    // registered once; later lines with the same key add to the existing layer.
                    schicht = new Schicht(schichtName);
                    schichtenSammlung[kategorieName + "|" + schichtName] = schicht;
                    Kategorie kat;
                    kategorienSammlung.TryGetValue(kategorieName, out kat);
                    if (kat == null) //Kategorie mit entsprechendem Namen noch nicht vorhanden
                    {
                        kat = new Kategorie(kategorieName);
                        kategorienSammlung[kategorieName] = kat;
                        kategorien.Add(kat);
                    }
                    kat.schichten.Add(schicht);
                }

                string muster = split2[1];
                // Dashes and spaces are dropped, ',' matches one word character, '*' any text and
                // '+' a literal plus; e.g. "1LM1-2*" becomes "1LM12.*".
                muster = muster.Replace("-", "").Replace(" ", "").Replace(",", "\\w").Replace("*", ".*").Replace("+", "\\+"); //Ersetzt Kurzschreibweisen der Siemens-Regeln
                if (muster.Equals(""))
                {
                    // An empty pattern after shortening would match every code, so it is rejected.
                    throw new UnladbarException(UnladbarException.PATTERN_ERROR, logikzeile);
                }
                // The anchor makes each pattern match from the start of the order code only, not
                // anywhere inside it.
                muster = "^" + muster;

                string ergebnis = ErmittleVerhalten(logikzeile);
                // A behaviour of the form "----...---->..." refers to another model and is
                // evaluated through the factory.
                if (System.Text.RegularExpressions.Regex.IsMatch(ergebnis, "----.*---->.*"))
                {
                    schicht.zeilen.Add(new LogikzeileRekursiv(muster, ergebnis, rohinfos.hierarchie, modellfabrik));
                }
                else
                {
                    if (rohinfos.modelltyp.Equals("Add") || rohinfos.modelltyp.Equals("Mul") || rohinfos.modelltyp.Equals("Max") || rohinfos.modelltyp.Equals("Min") || rohinfos.modelltyp.Equals("Existence"))
                    {
                        // For numeric and existence types only the text before the first tab in
                        // the behaviour is kept.
                        ergebnis = Zeichenkette.teilen(ergebnis, "\t", true)[0];
                    }
                    schicht.zeilen.Add(new LogikzeileEinfach(muster, ergebnis));
                }
            } //ENDE for each logik

            // Sorting uses the CompareTo of Kategorie and Schicht, so evaluation order does not
            // depend on line order in the file.
            kategorien.Sort();
            foreach (Kategorie kat in kategorien)
            {
                kat.schichten.Sort();
            }
            return kategorien;
        }
        catch (UnladbarException e)
        {
            // Load errors pass through unchanged; any other failure, such as a bad regex
            // replacement, becomes READ_ERROR naming the attribute.
            throw e;
        }
        catch (System.Exception)
        {
            throw new UnladbarException(UnladbarException.READ_ERROR, rohinfos.hierarchie + rohinfos.attribut);
        }
    }

    /// <summary>
    /// Returns everything after the second tab; a line with fewer than two tabs runs off the end
    /// and gives an empty string instead of failing.
    /// </summary>
    private static string ErmittleVerhalten(string logikzeile)
    {
        //Separiert aus der Logikzeile den String, der das Verhalten der Regel bestimmt
        string verhalten = null;

        try
        {
            int i = 0;
            int anzahlTabs = 0;
            do
            {
                if (logikzeile[i] == '\t')
                {
                    anzahlTabs++;
                }
                i++;
            } while (anzahlTabs != 2);
            verhalten = logikzeile.Substring(i);
        }
        catch (System.Exception)
        {
            verhalten = "";
        }

        return verhalten;
    }

    //Seit 12.4.2012:
    /// 
    /// Bereitet vorhandene Modelle f�r die Abfrage vor.
    /// Die �ber den Parameter spezifizierten Rohmodelle werden in Modelle umgewandelt.
    /// 
    /// 
    /// Netz aus Rohdaten, wie es von der Methode der Klasse zur�ckgegeben wird.
    /// 
    /// @see getAttributsnetz
    /// 
    public virtual void put(System.Collections.Generic.List<string> rohmodelle)
    {
        // Entries are added in list order, so a network list with its highest model last puts
        // dependencies in the cache first.
        foreach (string rohmodell in rohmodelle)
        {
            put(rohmodell);
        }
    }

    //Seit 12.4.2012:
    /// 
    /// Bereitet ein vorhandenes Modell f�r die Abfrage vor.
    /// Das �ber den Parameter spezifizierte Rohmodell wird in ein Modell umgewandelt.
    /// 
    /// 
    /// Rohmodell aus der Datenbank.
    /// 
    public virtual void put(string rohmodell)
    {
        // The raw text is parsed fully before the cache is checked, so malformed input fails even
        // if the key is already present.
        Modellrohinfos rohinfos = new Modellrohinfos(rohmodell);
        Modell? model;
        modelle.TryGetValue(rohinfos.hierarchie + rohinfos.attribut, out model);
        if (model != null)
        {
            // Loading the same content twice is allowed; different content under the same key
            // raises EXIST_IN_CACHE instead of replacing the model.
            if (rohinfos.Equals(new Modellrohinfos(model.ToString())))
            {
                return;
            }
            else
            {
                throw new UnladbarException(UnladbarException.EXIST_IN_CACHE, rohinfos.hierarchie + rohinfos.attribut);
            }
        }

        this.GetModell(rohinfos.hierarchie, rohinfos.attribut, rohinfos);
    }

    /// 
    /// Ermittelt, ob in der Modell-Quelle ein Modell f�r eine Hierarchie oder ein Attribut existiert.
    /// 
    /// 
    /// Hierarchie oder Attribut
    /// 
    /// @return <code>True</code> wenn dieses Modell existiert, sonst <code>false</code>
    /// 
    public virtual bool existiert(string hierarchieUndAttribut)
    {
        // pr�fe ob im Puffer
        Modell modell;
        // The cache key has no slash handling here, so callers must pass the key in the form get
        // stores it.
        if (modelle.TryGetValue(hierarchieUndAttribut, out modell) && modell != null)
        {
            return true;
        }
        else
        {
            // pr�fe ob im mlfw-Pfad als mlfw-Datei oder Hierarchie
            if (datenquellentyp == TEXTDATEI)
            {
                // A hierarchy directory of that name also counts as existing, next to a plain
                // model file with the ".mlfw" suffix.
                return System.IO.Directory.Exists(mlfwPfad + hierarchieUndAttribut) || System.IO.File.Exists(mlfwPfad + hierarchieUndAttribut + ".mlfw");
            }
            else if (datenquellentyp == RESSOURCE)
            {
                throw new System.Exception("Source resoucre");
            }
            else
            {
                return false;
            }
        }

    }

    /// 
    /// L�st in den Hierarchiezeilen der Eintr�ge die relativen Pfadangaben ("..") auf.
    /// 
    /// @param eintraege Die zu bearbeitenden Eintr�ge
    /// @return Die bearbeiteten Eintr�ge
    /// 
    private System.Collections.Generic.List<string> SearchAttribute(System.Collections.Generic.List<string> eintraege)
    {
        for (int i = 0; i < eintraege.Count; i++)
        {
            // The first line of each entry holds "Hierarchy:" plus a tab and the hierarchy, which
            // is rewritten in place if it contains "..".
            string[] schluessel2 = Zeichenkette.teilen(eintraege[i], "\n", true);
            string hierarchie = schluessel2[0].Replace("Hierarchy:\t", "");
            if (hierarchie.Contains(".."))
            {
                string neueHierarchie = "Hierarchy:\t" + RemovePointPointMethode(hierarchie);
                string modelleintrag = eintraege[i];
                modelleintrag = modelleintrag.Replace(schluessel2[0], neueHierarchie);
                eintraege.RemoveAt(i);
                eintraege.Insert(i, modelleintrag);
            }
        }

        return eintraege;
    }

    /// <summary>
    /// Each ".." removes itself and the nearest remaining segment before it; e.g. "a/b/../c" gives
    /// "a/c/". The result always ends with a slash.
    /// </summary>
    internal static string RemovePointPointMethode(string hierarchie)
    {
        if (!hierarchie.Contains(".."))
        {
            return hierarchie;
        }

        try
        {
            string[] sSArray = Zeichenkette.teilen(hierarchie, "/", true);
            for (int i = 0; i < sSArray.Length; i++)
            {
                if (sSArray[i].Equals(".."))
                {
                    sSArray[i] = null;
                    // A ".." with nothing left before it is just dropped, so "../x" gives "x/" and
                    // never climbs above the root.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (sSArray[j] != null)
                        {
                            sSArray[j] = null;
                            break;
                        }
                    }
                }
            }

            StringBuilder modifiedHierarchie = new StringBuilder();
            for (int i = 0; i < sSArray.Length; i++)
            {
                if (sSArray[i] != null)
                {
                    modifiedHierarchie.Append(sSArray[i] + "/");
                }
            }
            return modifiedHierarchie.ToString();
        }
        catch (System.Exception)
        {
            throw new AllgemeineException(7, hierarchie);
        }

    }

    /// 
    /// Produziert ein sogenanntes Attributsnetz aus einer Hierarchie oder einem Attribut.
    /// Mit "Attributsnetz" ist dabei gemeint, da� alle existierenden Attributsmodelle kensequent bestimmt werden;
    /// das hei�t, da� Attributsgruppierungen und Hierarchien rekursiv bis zum kleinsten Attributsmodell
    /// aufgel�st werden.
    /// 
    /// 
    /// Der Name der Hierarchie oder des Attributs
    /// 
    /// @return Eine StringListe, deren Eintr�ge alle Rohmodelle enthalten, die zu einem Attributs- oder Hierarchiemodell geh�ren.
    /// Die Rohinfos des H�ch�sten (das mit der "Max"-Regel) stehen am Ende der Liste.
    /// @see public ArrayList<String> getAttributsnetz(String attributOderHierarchie, ArrayList<String> modelleintr�ge)
    /// 
    public virtual System.Collections.Generic.List<string> getAttributsnetz(string attributOderHierarchie)
    {
        try
        {
            // Relative hierarchy lines are resolved before duplicates are removed, so entries that
            // differ only by ".." are counted as equal.
            System.Collections.Generic.List<string> m = SearchAttribute(GetAttributsnetzPrivate(attributOderHierarchie, null));
            //bereinigt
            return RemoveDoubles(m);
        }
        catch (System.Exception e)
        {
            // The cause is written to the console because the new exception replaces it without
            // keeping it as inner exception.
            System.Console.WriteLine(e.ToString());
            System.Console.Write(e.StackTrace);
            throw new UnladbarException(UnladbarException.ATTRIBUTE_NET_ERROR, attributOderHierarchie);
        }
    }

    /// 
    /// @see getAttributsnetz(String attributOderHierarchie)
    /// 
    private System.Collections.Generic.List<string> GetAttributsnetzPrivate(string attributOderHierarchie, System.Collections.Generic.List<string> modelleintraege)
    {
        if (modelleintraege == null)
        {
            modelleintraege = new System.Collections.Generic.List<string>();
        }
        string rohinfo;
        try
        {
            // A failed lookup decides the path: a missing attribute is treated as a hierarchy
            // folder, a disabled one is skipped.
            rohinfo = get(attributOderHierarchie).ToString();
        }
        catch (UnladbarException e)
        {
            //kein einzelattribut
            if (e.ErrorType == UnladbarException.ATTRIBUTE_MISSING)
            {
                return GetAttributsnetzOfHierarchie(attributOderHierarchie);
            }
            else if (e.ErrorType == UnladbarException.ATTRIBUTE_DISABLED)
            {
                return modelleintraege;//ignorieren //das Attribut wird nicht hinzugef�gt
            }
            else
            {
                throw e;
            }
        }

        // Only lines after "Logic:" are checked for references; preamble lines are passed over.
        bool istInLogikzeile = false;
        string[] rohinfos = Zeichenkette.teilen(rohinfo, "\n", true);
        foreach (string eintrag in rohinfos)
        {
            if (istInLogikzeile)
            {
                string ergebnis = ErmittleVerhalten(eintrag);
                //Eintrag eine Hierarchie?
                if (System.Text.RegularExpressions.Regex.IsMatch(ergebnis, "----.*---->.*"))
                {
                    ergebnis = ergebnis.Replace(" ", "").Replace("\t", "");
                    // Text up to the last "---->" is dropped; what remains is the target path,
                    // with its last segment cut at the first dot to give the attribute name.
                    string[] subsplit = System.Text.RegularExpressions.Regex.Replace(ergebnis, "----.*---->", "").Split('/', System.StringSplitOptions.None);
                    StringBuilder hierarchie = new StringBuilder();
                    for (int j = 0; j < (subsplit.Length - 1); j++)
                    {
                        hierarchie.Append(subsplit[j]);
                        hierarchie.Append("/");
                    }
                    string attribut;
                    attribut = Zeichenkette.teilen(subsplit[subsplit.Length - 1], "\\.", true)[0];

                    // References are resolved relative to the hierarchy of the current attribute,
                    // then ".." segments are folded in.
                    string[] relativesplit = Zeichenkette.teilen(attributOderHierarchie, "/", true);
                    StringBuilder relativehierarchie = new StringBuilder();
                    for (int j = 0; j < (relativesplit.Length - 1); j++)
                    {
                        relativehierarchie.Append(relativesplit[j]);
                        relativehierarchie.Append("/");
                    }

                    string tmpHierName = RemovePointPointMethode(relativehierarchie.ToString() + hierarchie.ToString()) + attribut;

                    try
                    {
                        // Referenced models are collected before this one, so every entry follows
                        // its dependencies in the list.
                        GetAttributsnetzPrivate(tmpHierName, modelleintraege);
                    }
                    catch (System.Exception)
                    {
                        throw new UnladbarException(UnladbarException.ATTRIBUTE_NET_ERROR, tmpHierName);
                    }

                    //Inhalt einer Hierarchie im Weiteren in Frage kommend -->> zweiter k�rzerer Pfeil gleich ----> gefunden
                    if (!ergebnis.StartsWith("-------->", System.StringComparison.Ordinal))
                    {
                        subsplit = System.Text.RegularExpressions.Regex.Replace(ergebnis.Replace("----", ""), "---->.*", "").Split('/', System.StringSplitOptions.None);
                        StringBuilder hierarchie2 = new StringBuilder("");
                        for (int j = 0; j < (subsplit.Length - 1); j++)
                        {
                            hierarchie2.Append(subsplit[j]);
                            hierarchie2.Append("/");
                        }
                        attribut = Zeichenkette.teilen(subsplit[subsplit.Length - 1], "\\.", true)[0];

                        GetAttributsnetzPrivate(relativehierarchie.ToString() + hierarchie2.ToString() + attribut, modelleintraege);
                    }
                }
            }

            else if (eintrag.StartsWith("Logic:", System.StringComparison.Ordinal))
            {
                istInLogikzeile = true;
            }
        } //Ende fuer jeden Eintrag

        // The current model is added last, after all models it refers to.
        modelleintraege.Add(rohinfo);
        return modelleintraege;
    }

    private System.Collections.Generic.List<string> GetAttributsnetzOfHierarchie(string hierarchie)
    {
        return this.GetAttributsnetzOfHierarchie(hierarchie, null);
    }

    private System.Collections.Generic.List<string> GetAttributsnetzOfHierarchie(string hierarchie, System.Collections.Generic.List<string> modelleintraege)
    {
        // Hierarchies can only be walked on disk, so every other source fails with
        // ATTRIBUTE_NET_ERROR.
        if (datenquellentyp != TEXTDATEI)
        {
            throw new UnladbarException(UnladbarException.ATTRIBUTE_NET_ERROR, hierarchie);
        }
        string[] directory = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.ToList(System.IO.Directory.GetFileSystemEntries(mlfwPfad + hierarchie)), (System.Func<string, string>)((f2) =>
        {
            // Extensions are dropped so a subfolder and a model file of the same name give the
            // same entry.
            f2 = System.IO.Path.GetFileNameWithoutExtension(f2); return f2;
        })));
        if (directory == null)
        {
            throw new UnladbarException(UnladbarException.ATTRIBUTE_MISSING, hierarchie);
        }
        if (modelleintraege == null)
        {
            modelleintraege = new System.Collections.Generic.List<string>();
        }
        foreach (string file in directory)
        {
            if (System.IO.Directory.Exists(mlfwPfad + hierarchie + "/" + file))
            {
                GetAttributsnetzOfHierarchie(hierarchie + "/" + file, modelleintraege);
            }
            else
            {
                string relative = hierarchie + "/";
                if (relative.StartsWith("/", System.StringComparison.Ordinal))
                {
                    // A leading slash from an empty hierarchy is removed; inner slashes of the
                    // prefix stay in place.
                    relative = relative.Substring(1);
                }
                // Each file is resolved through getAttributsnetz, so its whole network is added
                // and duplicates are removed per file.
                modelleintraege.AddRange(getAttributsnetz(relative + file));
            }
        }
        return modelleintraege;
    }

    //Eintr�ge die mehrfach vorkommen werden entfernt
    private System.Collections.Generic.List<string> RemoveDoubles(System.Collections.Generic.List<string> list)
    {
        System.Collections.Generic.List<int> remove = new System.Collections.Generic.List<int>();
        // Each entry is compared only with earlier ones, so the first occurrence stays; keys are
        // the first two lines, hierarchy and attribute.
        for (int i = list.Count - 1; i > 0; i--)
        {
            // Abarbeitung in umgekehrter Reihenfolge!!
            string[] splitI2 = Zeichenkette.teilen(list[i], "\n", true);
            //vergleiche j mit i
            for (int j = i - 1; j >= 0; j--)
            {
                string[] splitJ = Zeichenkette.teilen(list[j], "\n", true);
                if (splitI2[0].Equals(splitJ[0]) && splitI2[1].Equals(splitJ[1]))
                {
                    remove.Add(i);
                    //BESONDERHEIT: falls in liste Eintrag 2-mal vorhanden ist dann wird nur der Hintere gel�scht -> wegen fr�hem break hier
                    break;
                }
            }
        }
        // Indexes were collected from back to front, so removing in that order keeps the remaining
        // indexes valid.
        foreach (int i in remove)
        {
            list.RemoveAt(i);
        }
        return list;
    }

    public static void Main(string[] args)
    {
        System.Console.WriteLine("START\n");
        long time = DateTimeHelper.CurrentUnixTimeMillis();
        System.Collections.Generic.List<string> attList = new Modellfabrik(Modellfabrik.TEXTDATEI, args.Length > 0 ? args[0] : "D:/MLFW/trunk/siemens/").getAttributsnetz("");

        Modellfabrik modellfabrik = new Modellfabrik(Modellfabrik.PUFFERSPEICHER);
        modellfabrik.put(attList);
        Modell mod = modellfabrik.get("existenz");
        System.Console.WriteLine("Wert: " + mod.getWert("1LM12223AB729AA0+K20"));

        System.Console.WriteLine("\nENDE. Dauer: " + (DateTimeHelper.CurrentUnixTimeMillis() - time).ToString() + " ms");
    }
}

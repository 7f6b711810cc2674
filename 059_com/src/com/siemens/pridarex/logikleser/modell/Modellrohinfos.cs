using com.siemens.pridarex.logikleser.util;
namespace com.siemens.pridarex.logikleser.modell;

/// 
/// Modellrohinfos beinhaltet alle Informationen zum Modell eines Attributes oder einer Hierarchie,
/// wie sie in der Datanbank gespeichert sind.
/// 

public class Modellrohinfos
{
    /// 
    /// Die Hierarchie, in der sich das besprochene Attribut befindet
    /// 
    public string hierarchie;

    /// 
    /// Der Attributsname des besprochenen Attributes.
    /// 
    public string attribut;

    /// 
    /// Der Modelltyp des dem Attribut zugeordneten Modelles.
    /// 
    public string modelltyp;

    /// 
    /// Der Tabellenkopf (falls vorhanden).
    /// 
    public string tabellenkopf;

    /// 
    /// Alternativnamen des Attributes (falls vorhanden).
    /// 
    public string alternativnamen;

    /// 
    /// Die Attributsbeschreibung.
    /// 
    public string beschreibung;

    /// 
    /// Die dem durch diese Modellrohinfos beschriebene Attribut zugeordnete Einheit.
    /// 
    public string einheit;

    /// 
    /// Der R�ckgabe-String, der angibt, da� f�r das entsprechende Eingabepattern kein Wert definiert ist.
    /// 
    public string nichtdefiniertwert;

    /// 
    /// Der Zeichenkettentrenner des Zeichenkettenmodelles.
    /// 
    public string zeilentrenner;

    /// 
    /// Die Benutzergruppe.
    /// 
    public string benutzergruppen;

    /// 
    /// Der Status des Attributes (in der Regel null).
    /// 
    public string status;

    /// 
    /// Der Pate des Attributes.
    /// 
    public string pate;

    /// 
    /// Die dem Attribut zugrunde liegende Logik.
    /// 
    public System.Collections.Generic.List<string> logik = new System.Collections.Generic.List<string>();

    /// 
    /// @see public Modellrohinfos(int datenquellentyp, String mlfwPfad, String hierarchieUndAttribut)
    /// 
    public Modellrohinfos(int datenquellentyp, string mlfwPfad, string hierarchieUndAttribut)
    {
        // Splits "a/b/attr" into hierarchy "a/b/" and attribute "attr", as Modellfabrik.get does.
        string[] split = Zeichenkette.teilen(hierarchieUndAttribut, "/", true);
        System.Text.StringBuilder hierarchie = new System.Text.StringBuilder("");
        for (int i = 0; i < (split.Length - 1); i++)
        {
            hierarchie.Append(split[i]);
            hierarchie.Append("/");
        }
        this.Initialize(datenquellentyp, mlfwPfad, hierarchie.ToString(), split[split.Length - 1]);
    }

    /// 
    /// Konstruktor
    /// 
    /// @param datenquellentyp Die zu w�hlende Datenquelle\: <code>Modellfabrik.PUFFERSPEICHER</code>, <code>Modellfabrik.TEXTDATEI</code> oder <code>Modellfabrik.RESSOURCE</code>
    /// @param mlfwPfad        Der Pfad, an dem die Modelle zu finden sind\: Beispiel\: "D\:/MLFW/..." || "MLFW/..."
    /// @param hierarchie      Der Name der Hierarchie des zu interpretierenden Modelles, falls <code>Modellfabrik.TEXTDATEI</code> oder <code>Modellfabrik.RESSOURCE</code> gew�hlt wurde.
    /// @param attribut        Der Name des Attributes
    /// 
    public Modellrohinfos(int datenquellentyp, string mlfwPfad, string hierarchie, string attribut)
    {
        this.Initialize(datenquellentyp, mlfwPfad, hierarchie, attribut);
    }

    /// 
    /// @param rohModell rohModell Ein Rohmodell, wie es vom privaten Konstruktor erzeugt wird.
    /// 
    public Modellrohinfos(string rohModell)
    {
        this.Initialize(rohModell);
    }

    /// 
    /// @param hierarchie Der Name der Hierarchie des zu interpretierenden Modelles, falls <code>Modellfabrik.TEXTDATEI</code> oder <code>Modellfabrik.RESSOURCE</code> gew�hlt wurde.
    /// @param attribut   Der Name des Attributes
    /// 
    private void Initialize(int datenquellentyp, string mlfwPfad, string hierarchie, string attribut)
    {
        this.hierarchie = hierarchie;
        this.attribut = attribut;
        // The cache source has nothing to read, so reaching this point means the model was never
        // put into the cache.
        if (datenquellentyp == Modellfabrik.PUFFERSPEICHER)
        {
            throw new UnladbarException(UnladbarException.NOT_IN_CACHE, hierarchie + attribut);
        }
        else if ((datenquellentyp == Modellfabrik.TEXTDATEI) || (datenquellentyp == Modellfabrik.RESSOURCE))
        {
            //Datei auslesen und die Zeilen-Array zur�ckgeben lassen
            try
            {
                if ((hierarchie.Length > 0) && (!hierarchie.EndsWith("/", System.StringComparison.Ordinal)))
                {
                    hierarchie = hierarchie + "/";
                }
                string file = hierarchie + attribut;
                // Any path containing "disabled", in any case, counts as switched off, without
                // reading the file.
                if (file.ToLower().Contains("disabled"))
                {
                    throw new UnladbarException(UnladbarException.ATTRIBUTE_DISABLED, hierarchie + attribut);
                }
                else if (file.Contains(" "))
                {
                    throw new UnladbarException(UnladbarException.INVALID_CHAR, hierarchie + attribut);
                }
                else
                {
                    string rohDatei;
                    try
                    {
                        // Any read or decrypt failure is reported as a missing attribute, so the
                        // network builder then treats the name as a hierarchy folder.
                        rohDatei = ReadEncryptedFile(datenquellentyp, mlfwPfad + file + ".mlfw");
                    }
                    catch (System.Exception)
                    {
                        throw new UnladbarException(UnladbarException.ATTRIBUTE_MISSING, hierarchie + attribut);
                    }

                    // Hierarchy and attribute are already set, so the preamble must repeat the
                    // same names or PREAMBLE_ERROR is raised.
                    this.Initialize(rohDatei);
                }
            }
            catch (UnladbarException e)
            {
                // Load errors keep their type; only unexpected failures become READ_ERROR.
                throw e;
            }
            catch (System.Exception)
            {
                throw new UnladbarException(UnladbarException.READ_ERROR, hierarchie + attribut);
            }

        }
        else
        {
            throw new UnladbarException(UnladbarException.UNKNOWN_DATA_SOURCE, null);
        }
    }

    /// 
    /// @param rohdaten rohdaten
    /// 
    private void Initialize(string rohdaten)
    {
        //Zeilen auslesen
        string[] datenzeilen = Zeichenkette.teilen(rohdaten, "\n", true);
        int i = 0;

        //Preambel auslesen
        System.Collections.Generic.List<string[]> replacementLines = new System.Collections.Generic.List<string[]>();
        string zeile;
        while (true)
        {
            // Blank and comment lines are skipped; running out of lines before "Logic:" throws an
            // index error.
            zeile = RemoveBemerkung(datenzeilen[i++]);
            if (zeile == null)
            {
                continue;
            }
            else if (zeile.StartsWith("Hierarchy:", System.StringComparison.Ordinal))
            {
                string[] zerlegt = Zeichenkette.teilen(zeile, ":", true);
                string hierarchiename;
                if (zerlegt.Length > 1)
                {
                    hierarchiename = zerlegt[1].Replace(" ", "").Replace("\t", "");
                }
                else
                {
                    hierarchiename = "";
                }

                // Raw text from the cache has no names yet, so the first Hierarchy and Attribute
                // lines set them.
                if (hierarchie == null)
                {
                    hierarchie = hierarchiename;
                }
                else if (hierarchie.Equals(hierarchiename))
                {
                    continue;
                }
                else
                {
                    throw new UnladbarException(UnladbarException.PREAMBLE_ERROR, zeile);
                }
            }
            else if (zeile.StartsWith("Attribute:", System.StringComparison.Ordinal))
            {
                string[] zerlegt = Zeichenkette.teilen(zeile, ":", true);
                if (zerlegt.Length < 2)
                {
                    throw new UnladbarException(UnladbarException.PREAMBLE_ERROR, zeile);
                }
                string attributname = zerlegt[1].Replace(" ", "").Replace("\t", "");
                if (attribut == null)
                {
                    attribut = attributname;
                }
                else if (attribut.Equals(attributname))
                {
                    continue;
                }
                else
                {
                    throw new UnladbarException(UnladbarException.PREAMBLE_ERROR, zeile);
                }
            }
            else if (zeile.StartsWith("Type:", System.StringComparison.Ordinal))
            {
                modelltyp = Zeichenkette.teilen(zeile, ":", true)[1].Replace(" ", "").Replace("\t", "");
            }
            else if (zeile.StartsWith("Subattribute:\t\t", System.StringComparison.Ordinal))
            {
                tabellenkopf = zeile.Replace("Subattribute:\t\t", "");
            }
            else if (zeile.StartsWith("Unit:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("Unit:\t\t", System.StringComparison.Ordinal))
                {
                    einheit = zeile.Replace("Unit:\t\t", "");
                }
                else
                {
                    einheit = zeile.Replace("Unit:", "").Replace("\t", "");
                }
            }
            else if (zeile.StartsWith("AlternativeName:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("AlternativeName:\t\t", System.StringComparison.Ordinal))
                {
                    alternativnamen = zeile.Replace("AlternativeName:\t\t", "");
                }
                else
                {
                    alternativnamen = zeile.Replace("AlternativeName:", "").Replace("\t", "");
                }
            }
            else if (zeile.StartsWith("Description:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("Description:\t\t", System.StringComparison.Ordinal))
                {
                    beschreibung = zeile.Replace("Description:\t\t", "");
                }
                else
                {
                    beschreibung = zeile.Replace("Description:", "").Replace("\t", "");
                }
            }
            else if (zeile.StartsWith("UserGroup:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("UserGroup:\t\t", System.StringComparison.Ordinal))
                {
                    benutzergruppen = zeile.Replace("UserGroup:\t\t", "");
                }
                else
                {
                    benutzergruppen = zeile.Replace("UserGroup:", "").Replace("\t", "");
                }
            }
            else if (zeile.StartsWith("State:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("State:\t\t", System.StringComparison.Ordinal))
                {
                    status = zeile.Replace("State:\t\t", "");
                }
                else
                {
                    status = zeile.Replace("State:", "").Replace("\t", "");
                }

                // A disabled state stops loading even after the file was read.
                if (status.ToLower().Contains("disabled"))
                {
                    throw new UnladbarException(UnladbarException.ATTRIBUTE_DISABLED, hierarchie + attribut);
                }
                else
                {
                    continue;
                }
            }
            else if (zeile.StartsWith("Responsible:", System.StringComparison.Ordinal))
            {
                if (zeile.StartsWith("Responsible:\t\t", System.StringComparison.Ordinal))
                {
                    pate = zeile.Replace("Responsible:\t\t", "");
                }
                else
                {
                    pate = zeile.Replace("Responsible:", "").Replace("\t", "");
                }
            }
            else if (zeile.StartsWith("Replace:", System.StringComparison.Ordinal))
            {
                // Fields are split at '|', while an escaped '\|' stays a literal bar; the second
                // and fourth fields are the search and replacement text.
                string[] split2 = Zeichenkette.teilen(zeile.Replace("|", "\r").Replace("\\\r", "|"), "\r", true);
                string[] ersetzungszeile =
                {
                    /* "\\t" -->*/
                    split2[1],
                    /*"\t"*/
                    split2[3]
                };

                replacementLines.Add(ersetzungszeile);
            }
            else if (zeile.StartsWith("UndefinedValue:", System.StringComparison.Ordinal))
            {
                string diZeile = zeile.Replace("|", "\r").Replace("\\\r", "|");
                // Two bars in a row mean an empty value, because splitting with empty entries
                // removed would drop it.
                if (diZeile.Contains("\r\r"))
                { //Wert ist null
                    nichtdefiniertwert = "";
                }
                else
                {
                    nichtdefiniertwert = Zeichenkette.teilen(diZeile, "\r", true)[1];
                }
            }
            else if (zeile.StartsWith("Separator:", System.StringComparison.Ordinal))
            {
                string diZeile = zeile.Replace("|", "\r").Replace("\\\r", "|");
                if (diZeile.Contains("\r\r"))
                { //Wert ist null
                    zeilentrenner = "";
                }
                else
                {
                    zeilentrenner = Zeichenkette.teilen(diZeile, "\r", true)[1];
                }
            }
            else
            {
                // The first line that is not a known preamble key ends the preamble and must be
                // "Logic:".
                break;
            }
        }

        //Preambelfehler
        if (!zeile.StartsWith("Logic:", System.StringComparison.Ordinal))
        {
            throw new UnladbarException(UnladbarException.PREAMBLE_ERROR, zeile);
        }

        //Logik auslesen
        logik = new System.Collections.Generic.List<string>();
        while (i < datenzeilen.Length)
        {
            //Gibt null zur�ck, falls die Zeile leer oder mit # auskommentiert ist
            string zeile2 = RemoveBemerkung(datenzeilen[i++]);
            if (zeile2 != null)
            {
                System.Text.StringBuilder vorne = new System.Text.StringBuilder();
                System.Text.StringBuilder hinten = new System.Text.StringBuilder();
                int anzahlTabs = 0;
                foreach (char c in zeile2.ToCharArray())
                {
                    // The part up to and including the second tab, category and pattern, is kept
                    // unchanged; replacements apply only to the behaviour after it.
                    if (anzahlTabs < 2)
                    {
                        vorne.Append(c);
                    }
                    else
                    {
                        hinten.Append(c);
                    }
                    if (c == '\t')
                    {
                        anzahlTabs++;
                    }
                }
                var zeile2hinten = hinten.ToString();
                foreach (string[] ersetzungszeile in replacementLines)
                {
                    // Replacements run in file order, so a later rule also sees the output of
                    // earlier ones.
                    zeile2hinten = zeile2hinten.Replace(ersetzungszeile[0], ersetzungszeile[1]);
                }
                logik.Add(vorne.ToString() + zeile2hinten);
            }
        }
    }

    /// 
    /// Die Zeile wird �berpr�ft, ob sie ein #-Zeichen zur Bemerkung enth�lt
    /// 

    /// Bemerkungszeilen werden ignoriert, indem sie einfach zu null umgewandelt werden
    /// <param name="Zeile">Einzulesende Zeile; oder eine Bemerkungszeile</param>
    /// <returns>Die eingelesene Zeile, jedoch von # an beendet </returns>
    private string RemoveBemerkung(string Zeile)
    {
        try
        {
            //leerzeichen und leerzeilen l�schen!
            if ((Zeile == null) || (Zeile.Equals("")))
            {
                return null;
            }

            //falls \n vorliegt ersetzen durch \<LF> (Siemens-Langversion anstatt Unix-Kurzversion)
            //dies soll in den RuleFileReader-Modellen konsequent durchgehalten werden
            string zeile = Zeile.Replace("\\n", "\n").Replace("\\\n", "\\n");
            char[] c = zeile.ToCharArray();
            int pos = -1;
            //position wo ist die # ?
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == '#')
                {
                    // A '#' after a backslash is text, not a comment; chopAll later turns "\#"
                    // into "#".
                    if ((i > 0) && (c[i - 1] == '\\'))
                    {
                        continue;
                    }
                    else
                    {
                        pos = i;
                        break;
                    }
                }
                //##-->: Authors file contain "\t#", which should be understand as start of comment
                if (c[i] == '\t' && i < c.Length - 1 && c[i+1] == '#')
                {
                    pos = i;
                    break;
                }
                
            }

            if (pos == -1)
            {
                return chopAll(zeile);
            }

            //nichts vor der #
            string vorComment = zeile.Substring(0, pos);
            if (vorComment.Equals(""))
            {
                return null;
            }

            return chopAll(vorComment);
        }
        catch (System.Exception)
        {
            throw new UnladbarException(UnladbarException.PREAMBLE_ERROR, Zeile);
        }
    }

    /// 
    /// Besteht die Zeile nur aus Leerzeichen und Tabulatoren, wird null zur�ckgegeben; sonst wird \# durch # ersetzt.
    /// 
    /// <param name="vorComment">Die Zeile</param>
    /// <returns>Die bearbeitete Zeile</returns>
    private string chopAll(string vorComment)
    {
        // Lines of only spaces and tabs count as empty and are skipped like comments.
        if (vorComment.Replace(" ", "").Replace("\t", "").Equals(""))
        {
            return null;
        }
        else
        {
            return vorComment.Replace("\\#", "#");
        }
    }

    /// 
    /// compares all fields.
    /// two different Modellrohinfos objects are equal if all their fields, including the logic lines, are equal
    /// 
    public override bool Equals(object eineAndereInstanz)
    {
        if (ReferenceEquals(this, eineAndereInstanz))
        {
            return true;
        }
        else if (eineAndereInstanz is Modellrohinfos)
        {
            Modellrohinfos andereModRohinfos = (Modellrohinfos)eineAndereInstanz;
            // Every field counts, including logic order, so put treats reordered logic as
            // different content.
            return (Equals(hierarchie, andereModRohinfos.hierarchie) &&
                    Equals(attribut, andereModRohinfos.attribut) &&
                    Equals(modelltyp, andereModRohinfos.modelltyp) &&
                    Equals(tabellenkopf, andereModRohinfos.tabellenkopf) &&
                    Equals(alternativnamen, andereModRohinfos.alternativnamen) &&
                    Equals(beschreibung, andereModRohinfos.beschreibung) &&
                    Equals(einheit, andereModRohinfos.einheit) &&
                    Equals(nichtdefiniertwert, andereModRohinfos.nichtdefiniertwert) &&
                    Equals(zeilentrenner, andereModRohinfos.zeilentrenner) &&
                    Equals(benutzergruppen, andereModRohinfos.benutzergruppen) &&
                    Equals(status, andereModRohinfos.status) &&
                    Equals(pate, andereModRohinfos.pate) &&
                    ((logik == andereModRohinfos.logik) || ((logik != null) && (andereModRohinfos.logik != null) && System.Linq.Enumerable.SequenceEqual(logik, andereModRohinfos.logik))));
        }
        else
        {
            return false;
        }
    }
    //equals aus Object
    private static bool Equals(object meinObjekt, object andereInstanz)
    {
        // Two null fields count as equal.
        return (meinObjekt == andereInstanz) || ((meinObjekt != null) && meinObjekt.Equals(andereInstanz));
    }

    /// 
    /// Schl�sselt einen verschl�sselten Inhalt einer textdatei auf und liest ihn aus.
    /// @param quelle der Pfad, an dem die Modelle zu finden sind\: Beispiel\: "D\:/MLFW/..." || "MLFW/..."
    /// @param datei  der Name der Datei
    /// @return der Inhalt der Datei
    /// @throws IOException falls beim Auslesen ein Fehler auftaucht
    /// 
    private static string ReadEncryptedFile(int datenquellentyp, string dateipfad)
    {
        System.IO.StreamReader? reader = null;
        byte[] akey = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
        byte[] aiv = System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        System.IO.FileStream fin;
        if (datenquellentyp == Modellfabrik.TEXTDATEI)
        {
            fin = new System.IO.FileStream(dateipfad, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        else if (datenquellentyp == Modellfabrik.RESSOURCE)
        {
            throw new System.Exception("Source Resource");
        }
        else
        {
            throw new System.IO.IOException("Datenquelle unbekannt");
        }
        string content;
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
        string line = null;
        using System.Security.Cryptography.AesManaged aes = new System.Security.Cryptography.AesManaged();
        aes.Key = akey;
        aes.IV = aiv;
        System.Security.Cryptography.ICryptoTransform desencrypt = aes.CreateDecryptor();
        using (System.Security.Cryptography.CryptoStream cryptostreamDecr = new System.Security.Cryptography.CryptoStream(fin, desencrypt, System.Security.Cryptography.CryptoStreamMode.Read))
        {
            reader = new System.IO.StreamReader(cryptostreamDecr, System.Text.Encoding.UTF8);
            // ReadLine drops CR and LF, so every line ends with a single "\n", including the last
            // one.
            while ((line = reader.ReadLine()) != null)
            {
                buffer.Append(line);
                buffer.Append("\n");
            }
            reader.Close();
            content = buffer.ToString();

            //Bei einigen Textdateien (unter anderem Authors.mlfw) taucht am Anfang der Zeichencode \uFEFF auf
            //dieser Code wird hinter "Preamble:" als einzelnes Zeichen eingef�gt
            if (content.StartsWith("\uFEFF", System.StringComparison.Ordinal))
            {
                content = content.Substring(1);
            }
            return content;
        }
    }
}

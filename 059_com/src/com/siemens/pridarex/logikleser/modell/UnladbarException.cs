namespace com.siemens.pridarex.logikleser.modell;

/// 
/// Fehler tritt auf, falls das Modell eines Attribut oder einer Hierarchie nicht geladen oder erzeugt werden konnte.
/// 

public class UnladbarException : System.Exception
{
    /// <summary>
    /// Unused in .NET and kept only as a constant.
    /// </summary>
    private const long serialVersionUID = 1L;
    /// ID f�r "Unbekannter Fehler"
    public const int UNKNOWN_ERROR = 0;
    /// ID f�r "Attribut nicht gefunden"
    public const int ATTRIBUTE_MISSING = 1;
    /// ID f�r "Modell nicht im Pufferspeicher"
    public const int NOT_IN_CACHE = 2;
    /// ID f�r "Einlesefehler des Attributes"
    public const int READ_ERROR = 3;
    /// ID f�r "Modell mit selbem Namen existiert bereits im Pufferspeicher mit anderem Inhalt" (Implementationsfehler)
    public const int EXIST_IN_CACHE = 4;
    /// ID f�r "Unbekannter Modelltyp"
    public const int UNKNOWN_MODEL_TYPE = 5;
    /// ID f�r "Fehlerhafte Preambel-Zeile"
    public const int PREAMBLE_ERROR = 6;
    /// ID f�r "Keine Logik vorhanden"
    public const int NO_LOGIC = 7;
    /// ID f�r "Fehler beim Format einer Logikzeile"
    public const int LOGIC_LINE_ERROR = 8;
    /// ID f�r "Fehler beim Format des Kategorienamens in der Logikzeile"
    public const int CATEGORIE_ERROR = 9;
    /// ID f�r "Fehler beim Format des Musters in der Logikzeile"
    public const int PATTERN_ERROR = 10;
    ///Attribute ist disabled
    public const int ATTRIBUTE_DISABLED = 11;
    // Fehler beim Aufl�sen des Attributsnetzes
    public const int ATTRIBUTE_NET_ERROR = 12;

    // "Datenquelle unbekannt
    public const int UNKNOWN_DATA_SOURCE = 13;

    // "Attributsname enthaelt Leerzeichen"
    public const int INVALID_CHAR = 14;

    private int errorType;
    private string reason;

    /// 
    /// Konstruktor
    /// 
    /// 
    /// Der Fehlertypus\: UnbekannterFehler, AttributNichtGefunden, ...
    /// 
    /// 
    /// Zus�tzliche textuelle Beschreibung des Fehlers, beispielsweise die Hierarchie + Attribut des Fehlers verursachenden Attributes.
    /// 
    public UnladbarException(int errorType, string reason)
    {
        // Unknown codes fall back to UNKNOWN_ERROR so Message and ErrorDescription can always
        // index the table.
        if ((errorType < 0) || (errorType >= ERROR_DESCRIPTIONS.Length))
        {
            errorType = UNKNOWN_ERROR;
        }
        this.errorType = errorType;
        this.reason = reason;
    }

    /// 
    /// Gibt die zus�tzliche textuelle Beschreibung an, zum Beispiel die Hierarchie +
    /// Attribut des Fehlers verursachenden Attributes.
    /// 
    /// @return Die Grund-String
    /// 
    /// @see getReason()
    /// 
    public override string Message
    {
        get
        {
            // The message is built when read; a null reason shows as an empty text after the
            // colon.
            return ERROR_DESCRIPTIONS[errorType] + ": " + reason;
        }
    }

    /// 
    /// Gibt den Fehlertypus als ID zur�ck\:
    /// <code>NichtInCache</code>, <code>EinlesefehlerModell</code>, ...
    /// 
    /// @return Die ID des Fehlertypus
    /// 
    /// @see ErrorDescription
    /// 
    public virtual int ErrorType
    {
        get
        {
            return errorType;
        }
    }

    /// 
    /// @return Die textuelle Bezeichnung des Fehlertypus
    /// 
    /// @see getErrorType()
    /// 
    public virtual string ErrorDescription
    {
        get
        {
            return ERROR_DESCRIPTIONS[errorType];
        }
    }

    /// 
    /// Gibt die Gr�nde an, Zum Beispiel die Hierarchie + Attribut des Fehler verursachenden Attributes.
    /// 
    /// @return Die Gr�nde
    /// 
    /// @see getMessage()
    /// 
    public virtual string Reason
    {
        get
        {
            return reason;
        }
    }

    /// <summary>
    /// The index must match the ID constants above; a new ID needs a new entry at the same
    /// position, or it is reported as UNKNOWN_ERROR.
    /// </summary>
    private static readonly string[] ERROR_DESCRIPTIONS =
    {
        /* f�r Fehlernummern im Bereich ... */"Unknown Error" ,                             /*0*/
        /* f�r Fehlernummern im Bereich 1.. */"Das Attribut konnte nicht gefunden werden",  /*1*/
        /* f�r Fehlernummern im Bereich 2.. */"Modell ist nicht im Pufferspeicher" ,        /*2*/
        /* f�r Fehlernummern im Bereich 3.. */"Fehler beim Einlesen des Attributs" ,        /*3*/
        /* f�r Fehlernummern im Bereich 4.. */"Modell existiert bereits mit anderem Inhalt im Pufferspeicher" ,       /*4*/
        /* f�r Fehlernummern im Bereich 5.. */"Modelltyp unbekannt" ,                       /*5*/
        /* f�r Fehlernummern im Bereich 6.. */"Fehlerhafte Pr�ambelzeile" ,                 /*6*/
        /* f�r Fehlernummern im Bereich 7.. */"Keine Logik im Modell definiert" ,           /*7*/
        /* f�r Fehlernummern im Bereich 8.. */"Format der Logikzeile fehlerhaft" ,          /*8*/
        /* f�r Fehlernummern im Bereich 9.. */"Kategoriename in der Logikzeile fehlerhaft" ,/*9*/
        /* f�r Fehlernummern im Bereich 10.*/"Muster in der Logikzeile fehlerhaft" ,        /*10*/
        /* f�r Fehlernummern im Bereich 11.*/"The attribute is disabled" ,                  /*11*/
        /* f�r Fehlernummern im Bereich 12.*/"Attributsnetze von Hierarchien k�nnen nur aus Textdateien erzeugt werden" ,                   /*12*/
        /* f�r Fehlernummern im Bereich 13.*/"Datenquelle unbekannt",                       /*13*/
        /* f�r Fehlernummern im Bereich 14.*/"Im Hierarchie- oder Attributenamen befinden sich unzul�ssige Zeichen" ,                       /*14*/
    };
}

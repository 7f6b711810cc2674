namespace com.siemens.pridarex.logikleser.modell;

/// 
/// Fehler tritt auf, falls ein Ausdruck nicht definiert ist
/// (zum Beispiel bei Artikeln, die aus dem Werksartikel nicht zu entnehmen sind).
/// 
public class NichtDefiniertException : System.Exception
{
    /// <summary>
    /// Unused in .NET and kept only as a constant.
    /// </summary>
    private const long serialVersionUID = 1L;

    /// 
    /// Konstruktor mit Fehlerbeschreibung.
    /// 
    /// @param Hinweis
    /// 
    public NichtDefiniertException(string hinweis) : base("Nicht definiert: " + hinweis)
    {
    }
}

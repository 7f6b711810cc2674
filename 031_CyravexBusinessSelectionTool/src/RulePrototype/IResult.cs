namespace Cyravex.Business.SelectionTool.RulePrototype
{
    using Model;

    /// <summary>
    /// Als Rule Result prüft und erzeugt von <see cref="Rule"/><br />
    /// Rule Results sind Filter (Filterkriterien die Artikel ausfiltern) und Kommentare.<br />
    /// Diese Filter und Kommentare gelten für den gesamten SolutionGraphen.<br />
    /// Damit findet man für bestimmte Objekte Metadaten.<br />
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Die mit dem Result in Verbindung stehende Object. Kann auch null sein.
        /// </summary>
        IBusinessObject AssociatedObject { get; }
    }
}

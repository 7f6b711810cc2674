using Cyravex.Base.ValueObjects.StartPages;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Stellt Daten für Startseiten bereit.
    /// </summary>
    public interface IStartPageService
    {
        /// <summary>
        /// Gibt die anzuzeigenden Startseiten im Carousel zurück. Es wird basierend auf der gesetzten Sprache (landesabhängig)
        /// als Konfigurationsdatei die en-US Landesdatei zurückgegeben.
        /// </summary>
        /// <returns>Gibt das Start Pages Carousel aus der landesabhängigen Konfigurationsdatei bei vorhandene Dateien, sonst
        /// die ursprüngliche zurück.</returns>
        StartPagesCarousel GetFilteredStartPagesCarousel();

        /// <summary>
        /// Gibt die anzuzeigenden Startseiten im Carousel zurück.
        /// </summary>
        /// <returns>Gibt das Start Pages Carousel zurück.</returns>
        StartPagesCarousel GetStartPagesCarousel();

        /// <summary>
        /// Gibt die anzuzeigenden Startseiten im Carousel zurück.
        /// </summary>
        /// <returns>Gibt das Start Pages Carousel zurück. Funktioniert bei vorhandener Datei (Datei muss vorhanden sein bei
        /// <paramref name="startPagesCarouselFilePath"/>).</returns>
        StartPagesCarousel GetStartPagesCarousel(string startPagesCarouselFilePath);

        /// <summary>
        /// Schreibt die Informationen in die entsprechende Datei.
        /// </summary>
        /// <param name="carousel">Carousel mit den anzuzeigenden Startseiten.</param>
        void WriteInformations(StartPagesCarousel carousel);

        /// <summary>
        /// Schreibt die Informationen in die entsprechende Datei.
        /// </summary>
        /// <param name="carousel">Carousel mit den anzuzeigenden Startseiten.</param>
        /// <param name="startPageCarouselPath">Pfad der Datei</param>
        void WriteInformations(StartPagesCarousel carousel, string startPageCarouselPath);
    }
}

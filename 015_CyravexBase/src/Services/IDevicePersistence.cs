using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Persistiert Geräte in der Datenbank
    /// </summary>
    public interface IDevicePersistence
    {
        /// <summary>
        /// Einfügen in die Datenbank
        /// </summary>
        /// <param name="device">Das Gerät</param>
        /// <param name="mlfb">Der Artikel</param>
        /// <param name="properties">Die benutzerdefinierten Gerätedaten</param>
        void Add(Device device, string mlfb, IReadOnlyDictionary<string, string> properties);
        
        /// <summary>
        /// Entfernt von der Datenbank
        /// </summary>
        /// <param name="device">Das Gerät</param>
        /// <param name="article">Der Artikel</param>
        void Remove(Device device, Article article);
        
        /// <summary>
        /// Entfernt von der Datenbank
        /// </summary>
        /// <param name="device">Das Gerät</param>
        /// <param name="articles">Der Artikel</param>
        void Remove(Device device, IEnumerable<Article> articles);

        /// <summary>
        /// Ersetzen in der Datenbank
        /// </summary>
        /// <param name="device">Das Gerät</param>
        /// <param name="toRemove">Zu löschender Artikel</param>
        /// <param name="mlfbToAdd">Neuer Artikel</param>
        /// <param name="count">Anzahl</param>
        /// <param name="propertiesToAdd"></param>
        void Replace(Device device, IEnumerable<Article> toRemove, string mlfbToAdd, int count,
            IReadOnlyDictionary<string, string> propertiesToAdd);
        
        /// <summary>
        /// Gibt alle Artikel mit Anzahl zu einem Gerät aus der Datenbank zurück
        /// </summary>
        /// <param name="device">Gerät</param>
        /// <returns></returns>
        IEnumerable<Article> GetAllArticles(Device device);        
    }
}

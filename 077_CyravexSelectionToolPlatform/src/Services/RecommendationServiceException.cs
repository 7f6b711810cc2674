using System;

namespace Cyravex.SelectionTool.Platform.Services
{
    /// <summary>
    /// Exception, die im Rahmen von Recommendations (Kandidaten vorschlagen) auftreten kann.
    /// </summary>
    public class RecommendationServiceException : Exception {
        /// <summary>
        /// Erstellt eine <see cref="RecommendationServiceException"/>.
        /// </summary>
        public RecommendationServiceException() {
        }

        /// <summary>
        /// Erstellt eine <see cref="RecommendationServiceException"/>.
        /// </summary>
        /// <param name="message">Fehlernachricht, die mit der Exception gesetzt werden soll.</param>
        public RecommendationServiceException(string message) : base(message) {
        }

        /// <summary>
        /// Erstellt eine <see cref="RecommendationServiceException"/>.
        /// </summary>
        /// <param name="message">Fehlernachricht, die mit der Exception gesetzt werden soll.</param>
        /// <param name="inner">Innere Exception, die die Exception ausgelöst hatte.</param>
        public RecommendationServiceException(string message, Exception inner) : base(message, inner) {
        }
    }
}

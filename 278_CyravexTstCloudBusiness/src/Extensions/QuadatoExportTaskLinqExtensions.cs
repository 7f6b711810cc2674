/*
 * Query extension for export tasks that turns them into result items holding only their metadata
 * fields.
 */
using System.Linq;
using System.Linq.Expressions;
using Cyravex.TstCloud.Business.ProjectionEntities;
using Microsoft.EntityFrameworkCore;

namespace Cyravex.TstCloud.Business.Extensions
{
  public static class QuadatoExportTaskLinqExtensions
  {
    /// <summary>
    /// Removes the Document source (the ZIP) from the exported item
    /// </summary>
    /// <param name="source">Input query</param>
    /// <returns>Modified IQueryable</returns>
    public static IQueryable<QuadatoExportTaskResultItem> SelectWithoutContent(this IQueryable<QuadatoExportTask> source)
      => source.Select(x => new QuadatoExportTaskResultItem
      {
        Id = x.Id,
        DisclaimerAcceptedDate = x.DisclaimerAcceptedDate,
        ExpirationDate = x.ExpirationDate,
        HasAcceptedDisclaimer = x.HasAcceptedDisclaimer,
        ProjectName = x.ProjectName,
        StartedDate = x.StartedDate,
        State = x.State,
        WebSsoId = x.WebSsoId,
        SolutionId = x.SolutionId,
      });

  }
}

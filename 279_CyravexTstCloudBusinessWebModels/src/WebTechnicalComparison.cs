/*
 * Comparison result pairing a status with comparison rows; CompareItems starts as an empty list.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.TstCloud.Business.Web.Models
{
  public class WebTechnicalComparison
  {
    public WebTechnicalCompareStatus Status { get; init; }
    public List<WebCompareItem> CompareItems { get; init; } = new();
  }
}

/*
 * Startup payload for the web client, each field under a fixed JSON name. It bundles the active
 * project view, one breaking news item, carousel data, culture settings, the application path, the
 * order article count, the selected objects and the selected program module. It only carries
 * values; callers fill them.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.MallBase;
using Cyravex.TstCloud.Business.Web.Models.Options;
using Cyravex.TstCloud.Business.Web.Models.StartpageCarousel;
using Microsoft.AspNetCore.Http;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Runtime.Serialization;
using Cyravex.Extensibility;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebInitializeData
  {
    [DataMember(Name = "activeProjectView")]
    public String ActiveProjectView { get; set; }

    /// <summary>
    /// A single item, not the WebBreakingNewsData list.
    /// </summary>
    [DataMember(Name = "breakingNews")]
    public WebBreakingNewsItem BreakingNews { get; set; }

    [DataMember(Name = "carouselData")]
    public CarouselData CarouselData { get; set; }

    [DataMember(Name = "currentCultureTwoLetterIso")]
    public String CurrentCultureTwoLetterIso { get; set; }

    [DataMember(Name = "applicationPath")]
    public String ApplicationPath { get; set; }

    [DataMember(Name = "isSiemensIntranet")]
    public Boolean IsSiemensIntranet { get; set; }

    /// <summary>
    /// Plain Int32, so an unset count serializes as 0.
    /// </summary>
    [DataMember(Name = "orderArticlesCount")]
    public Int32 OrderArticlesCount { get; set; }

    [DataMember(Name = "selectedIdentifiables")]
    public IEnumerable<WebBusinessObject> SelectedIdentifiables { get; set; }

    [DataMember(Name = "supportedCultures")]
    public IEnumerable<WebCulture> SupportedCultures { get; set; }

    [DataMember(Name = "selectedProgramModule")]
    public String SelectedProgramModule { get; set; }
  }
}

/*
 * Bundles a slot list's summary tree and column visibilities, together with services available to
 * code that works with the list.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO.Excel;
using Cyravex.Text;

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects
{
/// <summary>
/// Only Summaries and Visibilities carry DataMember, so a data contract serializer writes just
/// those two, under lowercase names, and leaves the services out.
/// </summary>
[DataContract]
public class SlotList
{
public IExcelFile ExcelService { get; set; }

public ILocaleAppComponent LocaleAppComponent { get; set; }

public IProductService ProductService { get; set; }

public ISolutionGraph SolutionGraph { get; set; }

[DataMember(Name = "summaries")]
public IEnumerable<SlotSummary> Summaries { get; set; }

public ITextProvider<string> TextProvider { get; set; }

[DataMember(Name = "visibilities")]
public SlotListVisibilities Visibilities { get; set; }
}
}

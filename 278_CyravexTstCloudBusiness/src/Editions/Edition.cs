/*
 * Entity holding the settings of one edition: its article number source, list type, theme,
 * interface type, selected catalog items, AML and TIA import/export switches, supplier ids, status
 * and last change time. Each related object is kept both as a navigation property and as a string
 * property with the related row's Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Cyravex.TstCloud.Business.Editions
{
  public class Edition
  {
    public ArticleNumberSource ArticleNumberSource { get; set; }
    public string ArticleNumberSource_Id { get; set; }

    /// <summary>
    /// The database assigns this value on insert; CatalogItem.EditionId refers to it.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int Id { get; set; }
    public string Name { get; set; }

    public ListType ListType { get; set; }
    public string ListType_Id { get; set; }
    public string ReturnUrl { get; set; }

    public ICollection<CatalogItem> SelectedCatalogItems { get; set; }
    public bool ShowNets { get; set; }
    public string StandardNode { get; set; }
    public Theme Theme { get; set; }
    public string Theme_Id { get; set; }

    public string DistributorName { get; set; }

    public string ArticleSyntax { get; set; }

    public string Contact { get; set; }

    public string Comment { get; set; }

    public bool AllowAmlImport { get; set; }
    public bool AllowAmlExport { get; set; }

    public bool AllowTiaImport { get; set; }
    public bool AllowTiaExport { get; set; }

    /// <summary>
    /// Declared virtual, so a lazy-loading proxy, if one is configured, can load it on first
    /// access.
    /// </summary>
    public virtual InterfaceType InterfaceType { get; set; }
    public string InterfaceType_Id { get; set; }

    public string Country { get; set; }

    public EditionStatus Status { get; set; }

    public DateTime LastChange { get; set; }

    public string SupplierIdGln { get; set; }

    public string SupplierIdDuns { get; set; }

    public string KbScenario { get; set; }

    public string AllowedDomains { get; set; }

    public bool OpenCartInNewTab { get; set; }
  }
}

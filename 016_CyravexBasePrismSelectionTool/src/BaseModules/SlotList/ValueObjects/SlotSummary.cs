/*
 * Describes one entry in the slot list tree: an article with its number, text, slot, rack,
 * equipment and label data, plus child entries. Most properties are data members with lowercase
 * names. Parents and WrappedArticle carry no DataMember attribute, so the data contract serializer
 * skips them. The exporter fills Parents before reading it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;

[DataContract]
[DebuggerDisplay("BusinessObjectType={WrappedArticle?.Type}, Mlfb={ArticleNumber}")]
public class SlotSummary {
    public SlotSummary(Article article) {
        this.WrappedArticle = article;
    }
    [DataMember(Name = "articleNumber")]
    public string ArticleNumber { get; set; }

    [DataMember(Name = "articleText")]
    public string ArticleText { get; set; }

    /// <summary>
    /// The exporter calls Any() on this, so an empty sequence marks a leaf and the property must
    /// not be null during export.
    /// </summary>
    [DataMember(Name = "children")]
    public IEnumerable<SlotSummary> Children { get; set; }

    [DataMember(Name = "colorLens")]
    public string ColorLens { get; set; }

    [DataMember(Name = "equipmentTag")]
    public string EquipmentTag { get; set; }

    [DataMember(Name = "labelText")]
    public string LabelText { get; set; }

    [DataMember(Name = "labelType")]
    public string LabelType { get; set; }

    /// <summary>
    /// Null until assigned; the exporter sets it for every entry before counting it.
    /// </summary>
    internal IEnumerable<Identifiable> Parents { get; set; }

    [DataMember(Name = "rackName")]
    public string RackName { get; set; }

    [DataMember(Name = "slotName")]
    public string SlotName { get; set; }

    /// <summary>
    /// Set only by the constructor; the exporter passes it to GetParents to find the entry's
    /// ancestors.
    /// </summary>
    public Article WrappedArticle { get; }
}

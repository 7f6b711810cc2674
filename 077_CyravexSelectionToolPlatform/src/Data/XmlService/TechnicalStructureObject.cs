// Missing from the first commit: one entry of a product group's technical structure (the rows of the technical compare), as XmlService reads it.
using Cyravex.Business.ValueObjects;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

/// <summary>
/// An entry of the technical structure: its technical key, its kind, its depth below the top level, the keys of a
/// numeric range and the entries (remarks and sub structure) below it.
/// </summary>
public class TechnicalStructureObject : ITechnicalStructureObject
{
   public TechnicalStructureObject(string id, string structureKey, TechnicalStructureTypes type, int indentation, byte? usageBinary,
      IEnumerable<string> numericRangeItems)
   {
      Id = id;
      StructureKey = structureKey;
      Type = type;
      Indentation = indentation;
      UsageBinary = usageBinary;
      NumericRangeItems = numericRangeItems;
   }

   public IEnumerable<string> NumericRangeItems { get; }

   public ICollection<ITechnicalStructureObject> Remarks { get; } = new List<ITechnicalStructureObject>();

   public string Id { get; }

   public int Indentation { get; }

   public string StructureKey { get; }

   public TechnicalStructureTypes Type { get; }

   public ICollection<ITechnicalStructureObject> SubStructure { get; } = new List<ITechnicalStructureObject>();

   public byte? UsageBinary { get; }
}

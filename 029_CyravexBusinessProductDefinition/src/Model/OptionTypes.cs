namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
/// Values follow declaration order; StubGraphic is last, so adding members after it keeps existing
/// values unchanged.
/// </summary>
public enum OptionTypes
{
    Boolean,
    Text,
    Number,
    List,
    Article,
    Header,
    Graphic,
    Information,
    PropertyValueList,

    /// <summary>
    /// Entspricht der Grafikoption, aber ohne Nutzebene
    /// Wird benötigt, wenn von einer anderen Option die Ansichten verwendet werden sollen,
    /// da bei Grafikoptionen, die nur als Ansichtenquelle verwendet werden sollen und keine eigene Nutzebene besitzen
    /// irgendwo eine Nutzebene erzeugt werden kann, wodurch ein DeltaDefinitionFobject entsteht. 
    /// </summary>
    StubGraphic
}

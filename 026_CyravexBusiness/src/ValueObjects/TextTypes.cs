namespace Cyravex.Business.ValueObjects
{
  /// <summary>
  /// The values are fixed, so stored numbers map back: 0 is ProductText and 1 is ApplicationText.
  /// </summary>
  public enum TextTypes
  {
    ProductText = 0,
    ApplicationText = 1,
    Article, Mlfb, Url, HintText, Message, Feedback, Short, ProductDescription,

    // The name 016's rules viewer gives the product-definition text (another version of this enum).
    ProductTypeElement = ProductText,

    // The names the rule-violation texts use for the first two kinds (a text of the product definition, a program text).
    ProductDefinition = ProductText,
    Text = ApplicationText
}
}

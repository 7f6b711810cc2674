namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes
{
   /// <summary>
   /// This attribute is used to signify a type dependency on a slot.<br/>
   /// It is automatically inserted for specific types, when a slot is inserted
   /// to a backplane bus.
   /// </summary>
   internal class SlotDependency : System.Attribute
   {
   }
}

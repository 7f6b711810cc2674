/*
 * Tests by reflection which action class a Patch holds in one of its private fields. It compares
 * the full name of the field value's runtime type with the full name of the requested type.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Reflection;

  public static class PatchReflectionHelper<TPatchValue, TLocation, TActionValue>
  {
    public static bool IsActionOfType<TAction>(Patch<TPatchValue, TLocation, TActionValue> patch) where TAction : IPatchAction<TPatchValue, TLocation, TActionValue>
    {
      return _IsActionOfType<TAction>(patch, FieldNames.Action);
    }

    public static bool IsInverseActionOfType<TAction>(Patch<TPatchValue, TLocation, TActionValue> patch) where TAction : IPatchAction<TPatchValue, TLocation, TActionValue>
    {
      return _IsActionOfType<TAction>(patch, FieldNames.InverseAction);
    }

    public static bool IsReplaceActionOfType<TAction>(Patch<TPatchValue, TLocation, TActionValue> patch) where TAction : IPatchReplaceAction<TPatchValue, TLocation, TActionValue>
    {
      return _IsActionOfType<TAction>(patch, FieldNames.ReplaceAction);
    }

    private static bool _IsActionOfType<TAction>(Patch<TPatchValue, TLocation, TActionValue> patch, string fieldName)
    {
      var expectedType = typeof(TAction);

      // The field is looked up on the runtime type with instance non-public binding, which skips
      // private fields declared only on base classes; a missing field or a null value counts as no
      // match.
      var field = patch.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
      if (null == field)
        return false;

      var value = field.GetValue(patch);
      if (value == null)
        return false;

      var actualValueType = value.GetType();

      if (string.IsNullOrEmpty(actualValueType.FullName))
        return false;

      // The match is on the exact full name, so a subclass of TAction, or TAction being an
      // interface, gives false even when the value is assignable.
      return actualValueType.FullName.Equals(expectedType.FullName);
    }

    private struct FieldNames
    {
      public const string Action = "_action";

      public const string InverseAction = "_inverseAction";

      /// <summary>
      /// Patch itself declares no field with this name, so only a runtime type that declares one
      /// can match.
      /// </summary>
      public const string ReplaceAction = "_replaceAction";
    }
  }
}

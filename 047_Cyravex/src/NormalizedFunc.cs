/*
 * Invokes a wrapped bool-returning function on an object. When the object's runtime type is not
 * assignable to ArgumentType, it returns false without calling the function.
 */
using System;

namespace Cyravex
{
    public abstract class NormalizedFunc : NormalizedDelegate
    {
        #region Public Methods

        public bool Execute(object obj)
        {
            try
            {
                // A null obj fails at this call and surfaces as MethodInvokeException through the
                // catch below.
                var objType = obj.GetType();
                if (!ArgumentType.IsAssignableFrom(objType) && !objType.IsSubclassOf(ArgumentType)) return false;
                return (bool) Method.Invoke(Target, new[] {obj});
            }
            catch (Exception ex)
            {
                throw new MethodInvokeException(Method, ex);
            }
        }

        public virtual bool IsOfInstance<T>(Func<T, bool> lambda)
        {
            if (lambda == null) return false;
            if (Method != lambda.Method) return false;
            return Target != null ? Target == lambda.Target : lambda.Target == null || Method.DeclaringType == lambda.Target.GetType();
        }

        #endregion
    }
}

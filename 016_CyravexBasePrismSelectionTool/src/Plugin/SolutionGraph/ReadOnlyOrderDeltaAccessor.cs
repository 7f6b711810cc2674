/*
 * Read-only wrapper over an OrderDelta that exposes its Mlfb, and its Number as Amount. Equality
 * and hash code follow the wrapped delta, so two wrappers over the same delta compare equal.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlyOrderDeltaAccessor : IReadOnlyOrderDelta
    {
        readonly OrderDelta _orderDelta;

        internal ReadOnlyOrderDeltaAccessor(OrderDelta orderdelta)
        {
            // A null delta is rejected here, and GetHashCode relies on that when it calls into the
            // wrapped object.
            Validate.NotNull(orderdelta, "orderdelta");
            _orderDelta = orderdelta;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            var another = obj as ReadOnlyOrderDeltaAccessor;
            return another != null &&
                   Equals(_orderDelta, another._orderDelta);
        }

        public override int GetHashCode()
        {
            return _orderDelta.GetHashCode();
        }

        public string Mlfb
        {
            get { return _orderDelta.Mlfb; }
        }

        public int Amount
        {
            // Amount is the delta's Number under another name.
            get { return _orderDelta.Number; }
        }
    }
}

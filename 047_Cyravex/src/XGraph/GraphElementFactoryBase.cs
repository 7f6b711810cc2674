/*
 * Builds graph elements from a dictionary of named values: the constructor compiles a typed setter
 * delegate for each settable property except Source and Target, and Create uses those setters or
 * falls back to AddProperty for unknown keys. Each setter converts an untyped input value to the
 * property's type, using Convert for int and double and the type's TypeConverter for everything
 * else. Subclasses only decide how the instance itself is constructed, and that constructor
 * delegate is resolved once on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Cyravex.Graph;

namespace Cyravex.XGraph
{
    public abstract class GraphElementFactoryBase
    {
        private readonly Type _type;
        /// <summary>
        /// Keyed by property name. Source and Target never get an entry, so those keys end up in
        /// AddProperty unless the constructor delegate has already consumed them.
        /// </summary>
        private readonly IDictionary<string, Action<IGraphElement, object>> _propertysetters = new Dictionary<string, Action<IGraphElement, object>>();
        private Func<IDictionary<string, object>, IGraphElement> _constructorFunc;

        protected GraphElementFactoryBase(Type type, IEnumerable<PropertyInfo> setableProperties)
        {
            _type = type;

            // Source and Target are skipped here by name, whatever type declares them.
            foreach (var property in setableProperties.Where(property => (property.Name != nameof(IEdge.Source)) && (property.Name != nameof(IEdge.Target))))
            {
                var setter = CreateSetter(property.DeclaringType, property.Name);
                _propertysetters.Add(property.Name, setter);
            }
        }

        /// <summary>
        /// Receives the concrete element type. The returned delegate gets the full property
        /// dictionary, so it can read constructor inputs such as the endpoints.
        /// </summary>
        protected abstract Func<IDictionary<string, object>, IGraphElement> ResolveConstructorFunc(Type type);

        public Func<IDictionary<string, object>, IGraphElement> ConstructorFunc
        {
            // Resolved on first access and then reused for every later Create call.
            get { return _constructorFunc ?? (_constructorFunc = ResolveConstructorFunc(_type)); }
        }

        public IGraphElement Create(IDictionary<string, object> properties)
        {
            var graphElement = ConstructorFunc(properties);
            // Notifications stay off while the properties are filled in, so assigning the initial
            // values is not reported as a change. They are switched back on only after the loop
            // has finished.
            graphElement.NotificationEnabled = false;
            // The Type entry is left out because it selects the element kind and is not a value to
            // assign.
            foreach (var pair in properties.Where(pair => pair.Key != nameof(IGraphElement.Type)))
            {
                if (_propertysetters.TryGetValue(pair.Key, out var setter))
                {
                    setter(graphElement, pair.Value);
                }
                else
                {
                    // Keys without a compiled setter are stored as dynamic properties rather than
                    // being rejected.
                    graphElement.AddProperty(pair.Key, pair.Value);
                }
            }
            graphElement.NotificationEnabled = true;
            return graphElement;
        }

        /// <summary>
        /// Generic so the expression can call the setter on a strongly typed instance. CreateSetter
        /// closes it over the declaring type at runtime.
        /// </summary>
        private static Action<IGraphElement, object> CreateOpenInstanceSetter<TElement>(PropertyInfo propertyInfo)
        {
            // element argument has to be of type TElement
            var elementArg = Expression.Parameter(typeof(TElement));

            // the input value argument is of type object
            var valueArg = Expression.Parameter(typeof(object));

            // convert the input value to the closed property type
            var convertedArg = Expression.Convert(GetConvertedArgument(propertyInfo, valueArg), propertyInfo.PropertyType);

            // get the setter method for the property
            var setMethod = propertyInfo.GetSetMethod();
            if (setMethod == null)
            {
                // A property with no public set accessor gets a setter that does nothing, so its
                // values are silently dropped.
                return (element, value) => { };
            }

            // finally, build the lambda accessing the element and input value arguments
            var setExpression = Expression.Call(elementArg, setMethod, convertedArg);
            var setExpressionLambda = Expression.Lambda<Action<TElement, object>>(setExpression, elementArg, valueArg);
            var compiled = setExpressionLambda.Compile();

            // finally wrap the lambda in a function that casts the first argument
            return (element, value) => compiled((TElement)element, value);
        }

        /// <summary>
        /// Reflection is needed because the element type is only known as a Type value.
        /// </summary>
        private static Action<IGraphElement, object> CreateSetter(Type elementType, string propertyName)
        {
            // find the method to use to generate a property setter delegate
            var methodToCall = typeof(GraphElementFactoryBase)
                .GetMethod("CreateOpenInstanceSetter", BindingFlags.Static | BindingFlags.NonPublic)
                // since the generated function is a generic function, we need to close
                // it with the specific element type
                .MakeGenericMethod(elementType);

            var property = elementType.GetProperty(propertyName);

            return (Action<IGraphElement, object>)methodToCall.Invoke(null, new object[] { property });
        }

        private static MethodCallExpression GetArgumentConvertedToDouble(ParameterExpression argument)
        {
            Func<object, IFormatProvider, double> convertFunction = Convert.ToDouble;
            var invariantCulture = Expression.Constant(CultureInfo.InvariantCulture);
            // Uses the invariant culture, so "1.5" becomes 1.5 even where the current culture
            // writes the decimal separator as a comma.
            return Expression.Call(convertFunction.Method, argument, invariantCulture);
        }

        private static MethodCallExpression GetArgumentConvertedToInt(ParameterExpression argument)
        {
            Func<object, int> convertFunction = Convert.ToInt32;
            return Expression.Call(convertFunction.Method, argument);
        }

        private static MethodCallExpression GetArgumentConvertedWithTypeDescriptor(ParameterExpression argument, Type propertyType)
        {
            var typeConverter = TypeDescriptor.GetConverter(propertyType);

            Func<string, object> convertStringFunction = typeConverter.ConvertFromString;
            Func<string> objectToStringFunction = new object().ToString; // dynamic type could also be something else than string
            // object.ToString is dispatched virtually, so a value of any type is first turned into
            // its string form.
            var objectStringCall = Expression.Call(argument, objectToStringFunction.Method);

            // For example, an enum property given the value "Red" is parsed by the enum's
            // converter. The call is then wrapped in a Convert to the property type.
            return Expression.Call(Expression.Constant(typeConverter), convertStringFunction.Method, objectStringCall);
        }

        private static MethodCallExpression GetConvertedArgument(PropertyInfo propertyInfo, ParameterExpression argument)
        {
            var type = propertyInfo.PropertyType;

            // Nullable int and double take the same numeric paths. Afterwards the outer Convert
            // wraps the result into the nullable type.
            if (typeof(int) == type || typeof(int?) == type)
            {
                return GetArgumentConvertedToInt(argument);
            }

            if (typeof(double) == type || typeof(double?) == type)
            {
                return GetArgumentConvertedToDouble(argument);
            }

            return GetArgumentConvertedWithTypeDescriptor(argument, type);
        }
    }
}

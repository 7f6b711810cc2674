/*
 * Base for graph elements in which Id, Name and Type are typed [Persistent] properties and any
 * other value sits in the base container's free-property store, where IsAllowedValue admits only
 * null or scalar values. GetProperty and SetProperty reach both kinds by name, trying a public CLR
 * property first, and SetProperty converts incoming values to the property's type. GetProperties
 * lists persistent properties and then free ones. That list drives CopyPropertiesTo, Clone and the
 * constructor matching in CreateInstance. Setters raise ObjectChanged with the old value,
 * NotificationEnabled turns all such events off, and serialization stores Id, Name and Type beside
 * the base data.
 */
namespace Cyravex.Graph
{
    using global::Cyravex.Collections.Generic;
    using global::Cyravex.ComponentModel;
    using global::Cyravex.Reflection;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary> base class of graph element like nodes and edges</summary>
    [Serializable]
    [DebuggerDisplay("Type={Type}, Id={Id}, Name={Name}")]
    public partial class GraphElement : IdentifiableKeyValueContainer<string, string, object>, IGraphElement, Collections.Specialized.INotificationSwitchable
    {
        private string _id;
        private string _name;
        private string _type;


        /// <summary>
        /// When false, NotifyPropertyChanged and InvokeObjectChanged raise nothing, so listeners
        /// miss every change made in the meantime. Nothing replays those changes when it is turned
        /// back on.
        /// </summary>
        public bool NotificationEnabled { get; set; } = true;

        #region Construction

        public GraphElement() : base(new KeyGenerator(), new StringToObjectConverter())
        {
        }

        public GraphElement(bool initializeId) : base(new KeyGenerator(), new StringToObjectConverter(), initializeId)
        {
        }

        /// <summary>
        /// Reads back the three keys written by GetObjectData. The values go through the setters,
        /// so change notification applies as it does for normal assignment.
        /// </summary>
        protected GraphElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            Id = info.GetString("Id");
            Name = info.GetString("Name");
            Type = info.GetString("Type");
        }

        #endregion Construction

        public virtual void CopyPropertiesTo(IGraphElement graphElement)
        {
            if (graphElement == null)
            {
                throw new ArgumentNullException("graphElement");
            }

            // Persistent CLR properties come first and free properties follow. Each is written
            // through the target's SetProperty, so its conversion rules apply.
            IEnumerable<KeyValuePair<string, object>> attributes = GetProperties();
            foreach (KeyValuePair<string, object> attribute in attributes)
            {
                graphElement.SetProperty(attribute.Key, attribute.Value);
            }
        }

        public object CreateInstance()
        {
            IEnumerable<object> parameterValues;
            // The chosen constructor must be matched by properties named like its parameters,
            // ignoring case.
            ConstructorInfo constructorInfo = GetFirstCreationConstructor(out parameterValues);
            if (null == constructorInfo)
            {
                throw new GraphElementException("no valid creation constructor");
            }

            List<object> parameterList = parameterValues.ToList();
            // With no values, the parameterless overload of Activator.CreateInstance is used;
            // otherwise the values are passed in parameter order.
            if (!parameterList.Any())
            {
                return Activator.CreateInstance(GetType());
            }
            return Activator.CreateInstance(GetType(), parameterList.ToArray());
        }

        private ConstructorInfo GetFirstCreationConstructor(out IEnumerable<object> parameterValues)
        {
            // GetConstructors returns public constructors in no guaranteed order, so when several
            // match, which one wins is not fixed.
            ConstructorInfo[] constructors = GetType().GetConstructors();
            // ToDictionary throws ArgumentException if a name occurs twice, for example a free
            // property with the same name as a persistent one.
            Dictionary<string, object> properties = GetProperties().ToDictionary(p => p.Key, p => p.Value);

            // One list is shared across all constructors and is cleared before each one is tried.
            var tempValues = new List<object>();
            parameterValues = tempValues;
            foreach (ConstructorInfo constructor in constructors)
            {
                List<ParameterInfo> parameters = constructor.GetParameters().ToList();
                tempValues.Clear();
                // A public parameterless constructor is accepted as soon as it is reached and
                // leaves the value list empty.
                if (!parameters.Any())
                {
                    return constructor;
                }

                foreach (ParameterInfo parameter in parameters)
                {
                    // Compares the property name with the parameter name ignoring case, so a
                    // parameter like "nodeId" matches "NodeId".
                    KeyValuePair<string, object> foundParameterValue =
                        properties.FirstOrDefault(p => string.Equals(p.Key, parameter.Name, StringComparison.OrdinalIgnoreCase));
                    // A missing property skips this constructor and the next one is tried.
                    if (null == foundParameterValue.Key)
                    {
                        break;
                    }

                    // When no property matches, FirstOrDefault yields a default pair whose Key is
                    // null, and the check above catches it. A property that exists with a null
                    // value still matches and passes null.
                    tempValues.Add(foundParameterValue.Value);
                }

                // The counts match only when no parameter broke the loop. For example, a
                // constructor (string id, string name) with Id "n1" and Name "A" fills the list
                // with ["n1", "A"] and is returned.
                if (parameters.Count == tempValues.Count)
                {
                    return constructor;
                }
            }
            // On failure the out list still holds what the last constructor partly collected;
            // CreateInstance throws before using it.
            return null;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Base data is written first. The three keys match what the deserialization
            // constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("Id", Id);
            info.AddValue("Name", Name);
            info.AddValue("Type", Type);
        }

        protected override bool IsAllowedValue(object value)
        {
            // Null is checked first because IsScalarType calls GetType on its argument and would
            // fail on null.
            return value == null || IsScalarType(value);
        }


        /// <summary>
        /// returns if the value is of a scalar type
        /// </summary>
        /// <param name="value">value to check</param>
        /// <returns>true, if the value is scalar</returns>
        public static bool IsScalarType(object value)
        {
            Type type = value.GetType();

            if (type.IsScalarType())
            {
                return true;
            }
            // Besides scalar types, collections implementing IScalarTypeCollection<> for any
            // element type are accepted.
            if (type.ImplementsGenericInterface(typeof(IScalarTypeCollection<>)))
            {
                return true;
            }

            return false;
        }

        protected void NotifyPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression, object oldValue)
        {
            if (!NotificationEnabled)
            {
                return;
            }
            // The name is taken from the expression, so () => Name gives "Name". oldValue becomes
            // the event's OldValue.
            string propertyName = ReflectionHelper.GetPropertyName(propertyExpression);
            InvokeObjectChanged(new ObjectChangedEventArgs(this, new PropertyChangedEventArgs(propertyName), oldValue));
        }

        /// <summary>
        /// CallerMemberName fills in the calling member, so a call from the Id setter reports "Id".
        /// GraphContainer.OnEdgeChanged tells Source and Target changes apart by this name.
        /// </summary>
        protected void NotifyPropertyChanged(object oldValue, [CallerMemberName] string propertyName = null)
        {
            if (!NotificationEnabled)
            {
                return;
            }
            InvokeObjectChanged(new ObjectChangedEventArgs(this, new PropertyChangedEventArgs(propertyName), oldValue));
        }

        [Persistent]
        public override string Id
        {
            get { return _id; }
            set
            {
                // The event fires even when the new Id equals the old one, and OldValue carries
                // the previous Id.
                string oldId = _id;
                _id = value;
                if (NotificationEnabled)
                {
                    NotifyPropertyChanged(oldId);
                }
            }
        }

        public override object Clone()
        {
            // The copy is built by a constructor matched to the current property values. Then
            // every persistent and free property is copied over, so values set by the constructor
            // are written again with the same values.
            IGraphElement obj = (IGraphElement) CreateInstance();
            CopyPropertiesTo(obj);
            return obj;
        }

        /// <summary>
        /// get the value of a property
        /// </summary>
        /// <param name="propertyName">name of the requested property</param>
        public object GetProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }
            // Type.GetProperty matches the exact, case-sensitive name among public properties. Any
            // other name is read from the free-property store.
            PropertyInfo propertyInfo = GetType().GetProperty(propertyName);
            if (null != propertyInfo)
            {
                return propertyInfo.GetValue(this, null);
            }
            return this[propertyName];
        }

        public bool RemoveProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }
            PropertyInfo propertyInfo = GetType().GetProperty(propertyName);
            if (null != propertyInfo)
            {
                // A declared property cannot be removed, so it is cleared by setting null through
                // SetProperty. Through the conversions there, a [Persistent] double becomes 0 and
                // a DateTime gets zero ticks.
                return SetProperty(propertyName, null);
            }
            return base.RemoveProperty(propertyName);
        }

        [Persistent]
        public string Name
        {
            get { return _name; }
            set
            {
                string oldName = _name;
                _name = value.InternOrNull();
                // NotifyPropertyChanged checks NotificationEnabled itself, so this setter needs no
                // separate check.
                NotifyPropertyChanged(oldName);
            }
        }

        [Persistent]
        public string Type
        {
            get { return _type; }
            set
            {
                string oldType = _type;
                _type = value.InternOrNull();
                if (NotificationEnabled)
                {
                    NotifyPropertyChanged(oldType);
                }
            }
        }

        public struct PropertyNames
        {
            public const string
                Name = "Name",
                Type = "Type",
                Note = "Note";
        } ;

        public IEnumerable<KeyValuePair<string, object>> GetProperties(bool persistablesOnly = true, BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public)
        {
            PropertyInfo[] properties = GetType().GetProperties(bindingFlags);
            foreach (PropertyInfo property in properties)
            {
                // This skips the free-property dictionary itself; its entries are yielded
                // separately below.
                if ("Properties" == property.Name)
                {
                    continue;
                }

                if (persistablesOnly)
                {
                    // With persistablesOnly set, only [Persistent] properties are listed, which
                    // here means Id, Name and Type.
                    var persistent = property.GetCustomAttributes(true).OfType<PersistentAttribute>().FirstOrDefault();
                    if (persistent == null)
                    {
                        continue;
                    }
                }

                // Indexers are skipped because GetValue with no index arguments cannot read them.
                if (property.GetIndexParameters().Any())
                {
                    continue;
                }

                // The method is lazy, so values are read at enumeration time rather than when
                // GetProperties is called.
                yield return new KeyValuePair<string, object>(property.Name.InternOrNull(), property.GetValue(this, null));
            }

            foreach (KeyValuePair<string, object> keyValuePair in Properties)
            {
                yield return new KeyValuePair<string, object>(keyValuePair.Key.InternOrNull(), keyValuePair.Value);
            }
        }

        protected override void InvokeObjectChanged(ObjectChangedEventArgs args)
        {
            // Every call to InvokeObjectChanged passes through this override, including calls from
            // the base container, so those events are also silenced when notifications are off.
            if (NotificationEnabled)
            {
                base.InvokeObjectChanged(args);
            }
        }

        public bool SetProperty(string propertyName, object value, bool setComplexType = true)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            // A public CLR property marked [Persistent] gets a typed write. Any other name,
            // including a declared property without the attribute, lands in the free-property
            // store under that name.
            PropertyInfo propertyInfo = GetType().GetProperty(propertyName);
            if (null != propertyInfo)
            {
                object search = propertyInfo.GetCustomAttributes(true).FirstOrDefault(a => a is PersistentAttribute);
                if (search != null)
                {
                    var persistent = (PersistentAttribute) search;
                    // With setComplexType false, complex persistent properties are left untouched,
                    // and this is the only path that returns false.
                    if (!setComplexType && persistent.IsComplexType)
                    {
                        return false;
                    }
                    // A value whose type matches exactly is written as it is; the branches below
                    // convert.
                    if (value != null && propertyInfo.PropertyType == value.GetType())
                    {
                        propertyInfo.SetValue(this, value, null);
                    }
                    else if (propertyInfo.PropertyType == typeof(DateTime))
                    {
                        if (!(value is DateTime))
                        {
                            // A value that is not a DateTime is read as a tick count, so 0 gives
                            // DateTime.MinValue, and a string must parse as a long.
                            var dateTime = new DateTime(Convert.ToInt64(value));
                            propertyInfo.SetValue(this, dateTime, null);
                        }
                        else
                        {
                            propertyInfo.SetValue(this, value, null);
                        }
                    }
                    else if (propertyInfo.PropertyType == typeof(double?))
                    {
                        // Null stays null here, while for a plain double below, null converts to
                        // 0.
                        if (value != null && !(value is double?))
                        {
                            var dbl = new double?(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                            propertyInfo.SetValue(this, dbl, null);
                        }
                        else
                        {
                            propertyInfo.SetValue(this, value, null);
                        }
                    }
                    else if (propertyInfo.PropertyType == typeof(double))
                    {
                        if (!(value is double))
                        {
                            // Conversion uses the invariant culture, so "2.5" gives 2.5 whatever
                            // the thread culture.
                            var dbl = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            propertyInfo.SetValue(this, dbl, null);
                        }
                        else
                        {
                            propertyInfo.SetValue(this, value, null);
                        }
                    }
                    else if (persistent.IsComplexType)
                    {
                        // Read back from XML, a complex property arrives as the text of its
                        // TypeProperty (e.g. a node id); it is kept as a free property until the
                        // reader swaps it for the object.
                        if (value != null && !propertyInfo.PropertyType.IsInstanceOfType(value))
                        {
                            this[propertyName] = value;
                            return true;
                        }
                        propertyInfo.SetValue(this, value, null);
                    }
                    else if (value == null && typeof(string) == propertyInfo.PropertyType)
                    {
                        // A null string is set directly, skipping the converter.
                        propertyInfo.SetValue(this, null, null);
                    }
                    else
                    {
                        // Any other type goes through its TypeConverter, so the string "3" becomes
                        // 3 for an int property. Values the converter cannot handle throw from
                        // ConvertFrom.
                        object propertyValue =
                            TypeDescriptor.GetConverter(propertyInfo.PropertyType).ConvertFrom(value);
                        propertyInfo.SetValue(this, propertyValue, null);
                    }
                    return true;
                }
            }
            // Unknown names and declared properties without [Persistent] go to the free-property
            // store.
            this[propertyName] = value;
            return true;
        }

        public override void Update(object obj)
        {
            // Anything that is not an IGraphElement is rejected with ArgumentOutOfRangeException.
            if (!(obj is IGraphElement graphElement))
            {
                throw new ArgumentOutOfRangeException("obj");
            }
            // Each assignment goes through its setter and raises its own ObjectChanged when
            // notifications are on.
            Id = graphElement.Id;
            Name = graphElement.Name;
            Type = graphElement.Type;
            // Free properties are copied from the source's dictionary into this one through the
            // CopyTo extension.
            graphElement.GetPropertyDictionary().CopyTo(Properties);
        }
    }
}

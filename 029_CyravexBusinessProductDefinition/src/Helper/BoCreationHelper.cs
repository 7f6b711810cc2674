using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using Cyravex.Collections.ObjectModel;
using Cyravex.Collections.Specialized;
using Cyravex.Graph;
using Cyravex.XGraph;
using System.Reflection;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class BoCreationHelper
{
   /// <summary>
   /// This dictionary caches the PersistentProperties for a type T
   /// </summary>
   private static readonly ConcurrentDictionary<Type, IList<PropertyInfo>> PersistentProperties = new();




   /// <summary>
   /// This function tries to deserialize the input dictionary to a type with reflection.
   /// </summary>
   /// <param name="properties">The data from the persistance stream.</param>
   /// <param name="t">The target type.</param>
   /// <returns>The created instance.</returns>
   /// <exception cref="Exception">Deserializations errors trow exceptions.</exception>
   public static object? TryDeserializeWithReflection(IDictionary<string, object> properties, Type t)
   {
      object? rObject = null;
      // try to find a constructor which we need
      ConstructorInfo? neededConstructor = GetConstructor(t, properties.Keys.ToList());

      if (neededConstructor == null) // default constructor
      {
         rObject = Activator.CreateInstance(t);
      }
      else // search matching constructor and parameter values in the property dictionary
      {
         IList<object> values = new List<object>();
         var parameters = neededConstructor.GetParameters();


         foreach (var parameter in parameters)
         {
            foreach (var pair in properties)
            {
               // Values are collected in constructor parameter order. A key matches when its
               // lowercase form equals the parameter name.
               if (pair.Key.ToLower() == parameter.Name)
               {
                  object? val = GetValue(parameter.ParameterType, pair.Value);
                  values.Add(val!);
               }
            }
         }

         // Activator picks the constructor overload again from the runtime types of the converted
         // values, not from neededConstructor.
         rObject = Activator.CreateInstance(t, values.ToArray());
      }


      if (rObject != null) // set properties
      {
         // Requires t to expose a public Properties property. bo is null when its value is not an
         // ObservableDictionary<string, object>.
         var bo = t.GetProperty("Properties")!.GetValue(rObject, null) as ObservableDictionary<string, object>;

         // Notifications stay off while properties are filled, so no change events fire for the
         // partly built object. They are switched back on only after the loop completes.
         if (rObject is INotificationSwitchable switchable)
         {
            switchable.NotificationEnabled = false;
         }

         // owner context
         foreach (var pair in properties)
         {
            PropertyInfo? prop = t.GetProperty(pair.Key);

            // Keys with no public property of that name are kept in the generic value store
            // instead of being dropped.
            if (prop == null && bo != null)
            {
               bo.Add(pair.Key, pair.Value);

               continue;
            }

            // On edge types, Target and Source are not assigned here. Their raw saved values are
            // put into the value store, or skipped when there is none.
            if (prop?.Name == "Target" || prop?.Name == "Source") // If Vertex is still null
            {
               if (typeof(IXEdge).IsAssignableFrom(t))
               {
                  if (bo is null)
                  {
                     continue;
                  }

                  bo.Add(pair.Key, pair.Value);

                  continue;
               }
            }


            if (prop != null)
            {
               object? val = GetValue(prop.PropertyType, pair.Value);

               SetValue(prop, rObject, val);
            }
         }

         if (rObject is INotificationSwitchable switchable2)
         {
            switchable2.NotificationEnabled = true;
         }
      }

      return rObject;
   }

   /// <summary>
   /// This function tries to deserialize the input dictionary to a type with reflection.
   /// </summary>
   /// <param name="graphElement">The source graph element.</param>
   /// <returns>The created instance.</returns>
   /// <exception cref="Exception">Deserializations errors trow exceptions.</exception>
   public static object TryDeserializeWithReflection(GraphElement graphElement)
   {
      object? rObject;

      // try to find a constructor which we need
      ConstructorInfo? neededConstructor = GetConstructor(graphElement);

      Type type = graphElement.GetType();

      if (neededConstructor == null) // default constructor
      {
         rObject = Activator.CreateInstance(type);
      }
      else // search matching constructor and parameter values in the graph element
      {
         var values = GetConstructorParameter(neededConstructor, graphElement);

         // The converted values are passed in the constructor's own parameter order.
         rObject = neededConstructor.Invoke(values.ToArray());
      }

      // Only properties marked with PersistentAttribute, including inherited ones, are copied from
      // the graph element.
      var persistenceProperties = GetPersistentProperties(type);

      if (rObject is INotificationSwitchable switchable)
      {
         switchable.NotificationEnabled = false;
      }

      // owner context
      foreach (PropertyInfo property in persistenceProperties)
      {
         object? value = property.GetValue(graphElement, null);

         SetValue(property, rObject, value);
      }

      IDictionary<string, object> propertyDictionary = graphElement.GetPropertyDictionary();

      // If rObject is a container write all properties back
      if (rObject is KeyValueContainer<string, object> container)
      {
         // After the persistent properties are set, every entry of the property dictionary is
         // written into the container. This overwrites keys that are already present.
         foreach ((string key, object? value) in propertyDictionary)
         {
            container[key] = value;
         }
      }

      if (rObject is INotificationSwitchable switchable2)
      {
         switchable2.NotificationEnabled = true;
      }

      return rObject!;
   }

   private static IEnumerable<PropertyInfo> GetPersistentProperties(Type type)
   {
      // Cached per type. If two threads miss at the same time, both build the list and TryAdd
      // keeps the first one, which is equivalent.
      if (PersistentProperties.TryGetValue(type, out var properties))
      {
         return properties;
      }


      var persistentProps = type.GetProperties()
                                .Where(prop =>
                                          prop.GetCustomAttributes(
                                                                   typeof(PersistentAttribute), true)
                                             .Any());

      List<PropertyInfo> persistentPropsList = persistentProps.ToList();

      PersistentProperties.TryAdd(type, persistentPropsList);

      return persistentPropsList;
   }


   public static ConstructorInfo? GetConstructor(Type t, IEnumerable<string> properties)
   {
      ConstructorInfo? neededConstructor = null;

      foreach (ConstructorInfo constructor in t.GetConstructors())
      {
         // Reaching a parameterless constructor ends the whole search, so any constructor listed
         // after it is never considered and the caller falls back to Activator.CreateInstance
         // without arguments.
         if (!constructor.GetParameters().Any())
         {
            break;
         }

         bool found = true;

         foreach (ParameterInfo parameter in constructor.GetParameters())
         {
            // The parameter name is compared exactly with the lowercased key, so only parameters
            // whose names are all lowercase can match. The first parameter without a matching key
            // rejects this constructor.
            found = properties.Any(prop => prop.ToLower() == parameter.Name);

            if (!found)
            {
               break;
            }
         }

         if (found)
         {
            neededConstructor = constructor;

            break;
         }
      }

      return neededConstructor;
   }

   public static ConstructorInfo? GetConstructor(GraphElement graphElement)
   {
      ConstructorInfo? neededConstructor = null;

      // Note: This algorithm is used by the DataAccess module too (the CreatePersistentDataContainer() function).
      //       When this algorithm is changed the other must also be changed!

      // search for matching constructor
      foreach (ConstructorInfo constructor in graphElement.GetType().GetConstructors())
      {
         // we do not need parameterless constructors (we work with TryDeserialize())!
         if (!constructor.GetParameters().Any())
         {
            // As in the other overload, reaching a parameterless constructor stops the search and
            // yields null.
            break;
         }

         bool found = true;

         // check all parameter if they have matching properties
         foreach (ParameterInfo parameter in constructor.GetParameters())
         {
            // Unlike the dictionary overload, this match ignores case on both sides, so "Id"
            // matches a parameter named "id".
            found = graphElement.GetType().GetProperties()
                                .Any(prop => prop.Name.ToLower() == parameter.Name!.ToLower());

            if (!found) // search in property container ( * important for container property access because this way is faster *)
            {
               found = graphElement.GetPropertyDictionary().Keys.Any(prop
                                                                        => prop.ToLower() == parameter.Name!.ToLower());
            }

            if (!found) // constructors parameter has no matching property => not the constructor we serach for
            {
               break;
            }
         }

         if (found) // constructors parameter has matching properties => use this constructor
         {
            neededConstructor = constructor;

            break;
         }
      }

      return neededConstructor;
   }


   /// <summary>
   /// This function searches the correct matching for the neededConstructor parameters in the GraphElement.
   /// </summary>
   /// <param name="neededConstructor">The constructor to create the instance of the GraphElement.</param>
   /// <param name="graphElement">GraphElement with the persisted informations.</param>
   /// <returns>A list filled with constructor parameters which follow the constructor.</returns>
   private static IEnumerable<object?> GetConstructorParameter(ConstructorInfo neededConstructor,
                                                               GraphElement graphElement)
   {
      // Note: This algorithm is used by the DataAccess module too (the CreatePersistentDataContainer() function).
      //       When this algorithm is changed the other must also be changed!

      IList<object?> values = new List<object?>();

      foreach (var parameter in neededConstructor.GetParameters())
      {
         // find matching parameter
         PropertyInfo? prop = graphElement.GetType().GetProperties()
                                          .FirstOrDefault(prop => prop.Name.ToLower() == parameter.Name!.ToLower());
         object? val = null;

         if (prop != null)
         {
            val = prop.GetValue(graphElement, null);
         }
         else // find in property container ( * important for container property access because this way is faster *)
         {
            // First throws when no key matches. GetConstructor only selects a constructor whose
            // parameters all matched a property or a key, so this relies on both using the same
            // matching rule.
            val = graphElement.GetPropertyDictionary()
                              .First(prop => prop.Key.ToLower() == parameter.Name!.ToLower()).Value;
         }


         object? tmpVal = GetValue(parameter.ParameterType, val);

         values.Add(tmpVal);
      }

      return values;
   }


   /// <summary>
   /// A null value stays null. Int and int? targets use Convert.ToInt32, which rounds to even, so
   /// 2.6 becomes 3 and 2.5 becomes 2. Double and double? targets parse with the invariant culture,
   /// so "3.5" becomes 3.5. A value already of any other target type is kept as it is; otherwise
   /// it goes through the type's TypeDescriptor converter from the value's string form.
   /// </summary>
   private static object? GetValue(Type type, object? value)
   {
      if (value == null)
      {
         return null;
      }

      // When the int conversion fails, IsInt returns null. The value then falls through to the
      // double check and after that to the string converter.
      if (IsInt(type, value, out int valI) != null)
      {
         value = valI;
      }
      else if (IsDouble(type, value, out double valD) != null)
      {
         value = valD;
      }
      else if (!(Nullable.GetUnderlyingType(type) ?? type).IsInstanceOfType(value))
      {
         value = TypeDescriptor.GetConverter(type).ConvertFromString(value.ToString()!);
      }

      return value;
   }


   private static void SetValue(PropertyInfo pInfo, object? objectToDesirialize, object? newValue)
   {
      // A persisted property without a setter always raises an exception instead of being skipped.
      if (pInfo.CanWrite)
      {
         try
         {
            pInfo.SetValue(objectToDesirialize, newValue, null);
         }
         catch (Exception e)
         {
            // Wraps the setter failure together with the object's type and the property name,
            // keeping the original exception as the inner one.
            throw new Exception(
                                "An Error Ocured by setting the Propertys Value.\r\n" +
                                "Object: " + objectToDesirialize!.GetType().FullName + "\r\n" +
                                "Property: " + pInfo.Name, e);
         }
      }
      else
      {
         throw new
#pragma warning disable CA1303 // InLanguage
            Exception($"An Error Ocured by setting the Propertys Value.\r\n" +
#pragma warning restore CA1303
                      $"Object: {objectToDesirialize!.GetType().FullName}\r\n" +
                      $"Property: {pInfo.Name}\r\n\r\n" +
                      "The Property can not be set but it has been persisted.");
      }
   }

   private static int? IsInt(Type type, object value, out int intValue)
   {
      intValue = 0;

      try
      {
         if (type == typeof(int) || type == typeof(int?))
         {
            // Convert.ToInt32 uses the current culture for strings here, unlike the double path.
            intValue = Convert.ToInt32(value);

            return intValue;
         }

         return null;
      }
      catch (Exception)
      {
         return null;
      }
   }

   private static double? IsDouble(Type type, object value, out double doubleValue)
   {
      doubleValue = 0;

      try
      {
         if (type == typeof(double) || type == typeof(double?))
         {
            doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);

            return doubleValue;
         }

         return null;
      }
      catch (Exception)
      {
         return null;
      }
   }
}

/*
 * Writes a sequence of T as a JSON array in which every element is rebuilt as an object holding
 * exactly the public property names of T. The names are collected once by reflection in the
 * constructor. WriteJson writes null or an empty array directly and hands any non-empty sequence
 * to SerializeItems.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public class BaseListSerializer<T> : JsonConverter where T : class, new()
  {
    /// <summary>
    /// The new() constraint lets the constructor create a throwaway instance, whose runtime type is
    /// T, to read the property names.
    /// </summary>
    private readonly string[] _properties;

    public BaseListSerializer()
    {
      _properties = new T().GetType().GetProperties().Select((p) => p.Name).ToArray();
    }

    public override bool CanConvert(Type objectType)
    {
      return true;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      return null;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      if (value == null)
      {
        writer.WriteNull();
        return;
      }

      var list = value as IEnumerable<T>;
      if (list == null)
      {
        // Any non-null value that is not an IEnumerable<T> ends writing with this exception.
        throw new ArgumentException("Type  of value has to be IEnumerable<T>.");
      }

      if (list.Any() == false)
      {
        var jArray = new JArray();
        jArray.WriteTo(writer);
      }
      else
      {
        SerializeItems(list, writer);
      }
    }

    private void SerializeItems(IEnumerable<T> list, JsonWriter writer)
    {
      var items = new JArray();

      foreach (var listItem in list)
      {
        var itemObj = JToken.FromObject(listItem) as JObject;

        var newItemObj = new JObject();

        foreach (var property in _properties)
        {
          // AddFirst prepends, so properties come out in reverse order: for names A, B and C the
          // object reads C, B, A.
          newItemObj.AddFirst(new JProperty(property, itemObj[property]));
        }

        items.Add(JToken.FromObject(newItemObj));
      }

      items.WriteTo(writer);
    }
  }
}

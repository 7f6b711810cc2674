/*
 * Adds contactor and circuit-breaker size strings to a certified article, serialized as the XML
 * elements sz and szcb. The setters intern non-null values so equal size strings across many
 * articles share one instance, and they store null as null.
 */
using System;
using System.Xml.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
  public class UlStandardCertifiedArticle : DalrilinCertifiedArticle
  {
    private string _sizeContactor;
    [XmlElement(ElementName = "sz")]
    public string SizeContactor
    {
      get => _sizeContactor;
      set => _sizeContactor = value == null? null : String.Intern(value);
    }
    private string _sizeCircuitBreaker;
    [XmlElement(ElementName = "szcb")]
    public string SizeCircuitBreaker
    {
      get => _sizeCircuitBreaker;
      set => _sizeCircuitBreaker = value == null? null : String.Intern(value);
    }
  }
}

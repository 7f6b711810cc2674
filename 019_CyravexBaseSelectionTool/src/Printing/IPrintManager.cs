/*
 * Declares a disposable print manager: providers are attached and listed, each has a description,
 * and printing runs synchronously or asynchronously, either with print data or with chosen
 * providers and a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Base.Printing;

namespace Cyravex.Base.SelectionTool.Printing
{
  public interface IPrintManager : IDisposable
  {
    void Attach(IPrintProvider provider);
    IEnumerable<IPrintProvider> GetProviders();
    string GetDescription(IPrintProvider provider);
    void Print(PrintOptions printOptions, PrintData data);
    Task PrintAsync(PrintOptions printOptions, PrintData printData);
    Task PrintAsync(PrintOptions printOptions, IEnumerable<IPrintProvider> providers, CancellationToken token);
  }
}

/*
 * Resolves services for web plugins in two tiers. Types registered through Replace or
 * RegisterGlobal go into a private Unity container, which is checked first. Anything else falls
 * back to a new scope from the wrapped resolver's IServiceScopeFactory. Registrations stay local
 * to this resolver and never reach the parent.
 */
using Cyravex.Plugin;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// The resolver object of the web plugins.
/// </summary>
/// <seealso cref="IResolver" />
internal class WebPluginResolver : IResolver
{
  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginResolver"/> class.
  /// </summary>
  /// <param name="resolver">The parent resolver.</param>
  public WebPluginResolver( IResolver resolver )
  {
    _internalContainer = new UnityContainer();
    _wrappedResolver = resolver;
  }

  /// <inheritdoc/>
  public void Replace<TInterface>( TInterface impl )
  {
    // Registering an instance makes IsRegistered true, so later Resolve calls return this object
    // instead of the parent's service.
    _internalContainer.RegisterInstance( typeof( TInterface ), impl );
  }

  /// <inheritdoc/>
  public void RegisterGlobal<TInterface, TImplementation>() where TImplementation : TInterface
  {
    _internalContainer.RegisterType( typeof( TInterface ), typeof( TImplementation ) );
  }

  /// <inheritdoc />
  public TInterface Resolve<TInterface>()
  {
    // Any exception from the local container is swallowed, so resolution falls through to the
    // parent's services.
    try
    {
      if ( _internalContainer.IsRegistered<TInterface>() )
      {
        return _internalContainer.Resolve<TInterface>();
      }
    }
    catch
    {
      // Can't resolve. just go on
    }

    // Each fallback call creates a new scope from the parent's factory, and GetService yields
    // default when nothing is registered there.
    IServiceScope scope = _wrappedResolver.Resolve<IServiceScopeFactory>().CreateScope();

    return scope.ServiceProvider.GetService<TInterface>();
  }

  /// <inheritdoc/>
  public TInterface TryResolve<TInterface>()
  {
    // Unlike Resolve, exceptions from the local container are not caught here.
    if ( _internalContainer.IsRegistered<TInterface>() )
    {
      return _internalContainer.TryResolve<TInterface>();
    }

    IServiceScope scope = _wrappedResolver.TryResolve<IServiceScopeFactory>().CreateScope();

    return scope.ServiceProvider.GetService<TInterface>();
  }

  #region Fields
  private readonly IResolver _wrappedResolver;
  private readonly IUnityContainer _internalContainer;

  #endregion
}

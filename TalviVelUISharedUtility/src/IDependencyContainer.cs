using System;
using System.Linq;
using System.Resources;

namespace TalviVel.UI.Shared.Utility
{
  /// <summary>
  /// Interface representing a Dependency Container. The container
  /// manages a set of object instances that can be accessed from the
  /// container to produce dependency injection. Typically, concrete
  /// type and interface-based bindings are performed, but the container
  /// lets users map arbitrary keys of any type to object instances.
  /// </summary>
  public interface IDependencyContainer
  {
    /// <summary>
    /// Clears all instance bindings
    /// </summary>
    /// <param name="bDispose">if true, will dispose the instances</param>
    void Clear(bool bDispose); 

    /// <summary>
    /// Clears all instance bindings from the container
    /// </summary>
    void Clear();

    /// <summary>
    /// Binds an instance to a key, replacing the instance
    /// associated with the key if it exists.
    /// </summary>
    /// <param name="key">Key to associate with the instance</param>
    /// <param name="dependency">Dependency instance to bind</param>
    /// <param name="bDisposeExisting">If true, will dispose existing instance if present</param>
    void BindInstance(object key, object dependency, bool bDisposeExisting);

    /// <summary>
    /// Binds an instance to a key, replacing the instance
    /// associated with the key if it exists.
    /// </summary>
    /// <param name="key">Key to associate with the instance</param>
    /// <param name="dependency">Dependency instance to bind</param>
    void BindInstance(object key, object dependency);

    /// <summary>
    /// Removes the instance bound to a key from the container.
    /// </summary>
    /// <param name="key">Key whose instance will be removed.</param>
    /// <param name="bDispose">If true, will dispose the instance.</param>
    void UnbindInstance(object key, bool bDispose);

    /// <summary>
    /// Removes the instance bound to a key from the container.
    /// </summary>
    /// <param name="key">Key whose instance will be removed.</param>
    void UnbindInstance(object key);

    /// <summary>
    /// Gets an instance from the container using the associated key.
    /// </summary>
    /// <typeparam name="T">Type of the instance</typeparam>
    /// <param name="key">Key bound to the instance</param>
    /// <returns>An instance of type T</returns>
    T Get<T>(object key);    
  }
}

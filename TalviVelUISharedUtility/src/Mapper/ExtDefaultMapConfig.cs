using System;
using System.Collections.Generic;
using System.Linq;
using EmitMapper.MappingConfiguration;
using EmitMapper.MappingConfiguration.MappingOperations;
using EmitMapper.Utils;

namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// Provides mapping abilities for third party libraries.
 /// </summary>
 /// <typeparam name="TFrom">Input source type. Has to be a class.</typeparam>
 /// <typeparam name="TTo">Input mapped type.</typeparam>
 internal class ExtDefaultMapConfig<TFrom, TTo> : DefaultMapConfig
 {

  /// <summary>
  /// Maps a destination member name to a function that computes that member's value from the
  /// source.
  /// </summary>
  private readonly IDictionary<string, Func<TFrom, object>> properties;

  /// <summary>
  /// Creates an extended copy of the Default Map configuration.
  /// </summary>
  /// <param name="propertyMappings"> Method calls required to map subproperties.</param>
  public ExtDefaultMapConfig(IDictionary<string, Func<TFrom, object>> propertyMappings)
  {
   properties = propertyMappings;
  }

  /// <summary>
  /// Takes dependencies into account when matching properties
  /// </summary>
  /// <param name="from">Input source type. Has to be a class.</param>
  /// <param name="to">Input mapped type. Can also be a class or struct. </param>
  public override IMappingOperation[] GetMappingOperations(Type from, Type to)
  {
   // The default operations are kept, and the custom writes are appended after them.
   List<IMappingOperation> operations = new List<IMappingOperation>(base.GetMappingOperations(from, to));

   // For each public destination field or property whose name has a registered function, adds a
   // write that calls the function on the source cast to TFrom.
   operations.AddRange(
    FilterOperations(from, to,
                     (from m in ReflectionUtils.GetPublicFieldsAndProperties(to)
                      where properties.ContainsKey(m.Name)
                      select (IMappingOperation) new DestWriteOperation
                                                     {
                                                      Destination = new MemberDescriptor(m),
                                                      Getter = new ValueGetter<object>((value, state)
                                                                                       => ValueToWrite<object>.ReturnValue
                                                                                          (
                                                                                           properties[m.Name]((TFrom)value)))
                                                     })));
   // EmitMapper expects an array, so the combined list is copied.
   return operations.ToArray();
  }
 }
}

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EmitMapper;
using EmitMapper.MappingConfiguration;

namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// A strong type map converter. Only use when specifying a custom mapping for strong types.
 /// </summary>
 /// <typeparam name="TFrom">Input Type.</typeparam>
 /// <typeparam name="TTo">Output Type.</typeparam>
 public class Mapper<TFrom, TTo> : IMapper<TFrom, TTo>, IMapperConfiguration<TFrom, TTo>
 {
  private readonly IDictionary<string, Func<TFrom, object>> propertyMappings;
  readonly ObjectsMapper<TFrom, TTo> mapper;

  /// <summary>
  /// Loads in custom property mappings for dependencies.
  /// </summary>
  /// <param name="map">Custom map implementation.</param>
  public Mapper(IMap<TFrom, TTo> map)
  {
   // The dictionary must exist before BuildMap, because the map registers its members through
   // ForMember on this instance.
   propertyMappings = new Dictionary<string, Func<TFrom, object>>();
   map.BuildMap(this);

   // The configuration is built after BuildMap so it receives every mapping the map registered.
   var extDefaultMapConfig = new ExtDefaultMapConfig<TFrom, TTo>(propertyMappings);
   // Source and destination members match by name ignoring case. For example, "userName" maps to
   // "UserName".
   extDefaultMapConfig.MatchMembers((fromPropertyName, toPropertyName) => string.Equals(fromPropertyName,
                                                                                        toPropertyName,
                                                                                        StringComparison.
                                                                                         InvariantCultureIgnoreCase));
   // The compiled mapper is obtained once per Mapper instance and reused by both Map overloads.
   mapper = EmitMapper.ObjectMapperManager.DefaultInstance.GetMapper<TFrom, TTo>(extDefaultMapConfig);
  }

  /// <summary>
  /// Custom type mapping configuration.
  /// </summary>
  /// <param name="dstMember">Input Type.</param>
  /// <param name="func">Output Type.</param>
  public IMapperConfiguration<TFrom, TTo> ForMember(Expression<Func<TTo, object>> dstMember, Func<TFrom, object> func)
  {
   var property = ReflectionHelper.FindProperty(dstMember);
   // The first function registered for a member name wins. Later registrations for that name are
   // ignored without error.
   if (!propertyMappings.ContainsKey(property.Name))
   {
    propertyMappings.Add(property.Name, func);
   }
   // Returns this so registrations can be chained.
   return this;
  }
  
  /// <summary>
  /// Maps complex model object to a view model.
  /// </summary>
  /// <param name="instance">Input Type.</param>
  public TTo Map(TFrom instance)
  {
   return mapper.Map(instance);
  }

  /// <summary>
  /// Maps complex model object into a given view model
  /// </summary>
  /// <param name="from">Input type</param>
  /// <param name="to">Output type</param>
  public void Map(TFrom from, ref TTo to)
  {
   to = mapper.Map(from, to);
  }
 }
}

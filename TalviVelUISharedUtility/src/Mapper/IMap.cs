namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// A custom map between two types; it registers its member mappings on the configuration.
 /// </summary>
 /// <typeparam name="TFrom">Input Type.</typeparam>
 /// <typeparam name="TTo">Output Type.</typeparam>
 public interface IMap<TFrom, TTo>
 {
  /// <summary>
  /// Registers the member mappings of this map.
  /// </summary>
  /// <param name="configuration">The configuration to register them on.</param>
  void BuildMap(IMapperConfiguration<TFrom, TTo> configuration);
 }
}

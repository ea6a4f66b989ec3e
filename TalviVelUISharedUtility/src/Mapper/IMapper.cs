namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// Converts an instance of one type into an instance of another.
 /// </summary>
 /// <typeparam name="TFrom">Input Type.</typeparam>
 /// <typeparam name="TTo">Output Type.</typeparam>
 public interface IMapper<TFrom, TTo>
 {
  /// <summary>
  /// Maps an input object to a new output object.
  /// </summary>
  /// <param name="instance">Input object.</param>
  TTo Map(TFrom instance);
 }
}

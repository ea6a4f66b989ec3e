using System;
using System.Linq.Expressions;

namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// Registers custom member mappings for a map.
 /// </summary>
 /// <typeparam name="TFrom">Input Type.</typeparam>
 /// <typeparam name="TTo">Output Type.</typeparam>
 public interface IMapperConfiguration<TFrom, TTo>
 {
  /// <summary>
  /// Maps the destination member to the value the function computes from the source.
  /// </summary>
  /// <param name="dstMember">Destination member.</param>
  /// <param name="func">Function computing the member's value.</param>
  IMapperConfiguration<TFrom, TTo> ForMember(Expression<Func<TTo, object>> dstMember, Func<TFrom, object> func);
 }
}

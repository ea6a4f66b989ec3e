using System;
using System.Linq.Expressions;
using System.Reflection;

namespace TalviVel.UI.Shared.Utility.Mapper
{
 /// <summary>
 /// Reflection helpers for the mapper.
 /// </summary>
 internal static class ReflectionHelper
 {
  /// <summary>
  /// Returns the member a lambda such as <c>x =&gt; x.Name</c> reads, looking through the boxing
  /// conversion to object.
  /// </summary>
  /// <param name="lambdaExpression">The member expression.</param>
  public static MemberInfo FindProperty(LambdaExpression lambdaExpression)
  {
   Expression body = lambdaExpression.Body;
   while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
   {
    body = ((UnaryExpression)body).Operand;
   }

   var memberExpression = body as MemberExpression;
   if (memberExpression == null)
   {
    throw new ArgumentException("Expression must be a member access: " + lambdaExpression, "lambdaExpression");
   }

   return memberExpression.Member;
  }
 }
}

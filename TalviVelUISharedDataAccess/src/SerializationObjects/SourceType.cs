/*
 * Serializable pair of a browsable flag and a data type name.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.SerializationObjects
{
   [Serializable]
   public class SourceType
   {
      public bool IsBrowsable;
      public string DataType;
   }
}

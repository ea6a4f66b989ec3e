namespace TalviVel.UI.Shared.Business.Common
{
  using System;
  using System.IO;
  using System.Linq;
  using TalviVel.Shared.AgentAPI.SOAP;
  using TalviVel.Shared.Constants;

  /// <summary>
  /// A file name pattern such as "*.doc"; the wildcards * and ? are allowed, path separators
  /// and other characters invalid in a file name are not.
  /// </summary>
  [Serializable]
  public class Pattern
  {
    /// <summary>
    /// Every file.
    /// </summary>
    public static readonly Pattern Wildcard = new Pattern("*.*");

    public Pattern(string value)
    {
      if (string.IsNullOrEmpty(value) || value.IndexOfAny(Path.GetInvalidFileNameChars().Except(new[] { '*', '?' }).ToArray()) >= 0)
      {
        throw new PatternBusinessException(PatternBusinessException.ReasonType.InvalidPattern);
      }

      this.Value = value;
    }

    internal Pattern(ObjectSpec spec) : this(spec.name)
    {
    }

    public string Value { get; private set; }

    internal ObjectSpec ToSoapObject()
    {
      return new ObjectSpec(ObjectType.File, this.Value);
    }

    /// <summary>
    /// Patterns are compared as Windows compares file names, without case.
    /// </summary>
    public override bool Equals(object obj)
    {
      Pattern other = obj as Pattern;
      return other != null && string.Equals(this.Value, other.Value, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
      return this.Value.ToUpperInvariant().GetHashCode();
    }
  }

  public class PatternBusinessException : BusinessException<PatternBusinessException.ReasonType>
  {
    public enum ReasonType
    {
      InvalidPattern
    }

    public PatternBusinessException(ReasonType reasonType) : base(reasonType)
    {
    }
  }
}

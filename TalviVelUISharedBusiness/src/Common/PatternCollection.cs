namespace TalviVel.UI.Shared.Business.Common
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using TalviVel.Shared.AgentAPI.SOAP;

  /// <summary>
  /// The file name patterns of a selection, sent to the agent as object specs.
  /// </summary>
  [Serializable]
  public class PatternCollection : IEnumerable<Pattern>
  {
    private readonly List<Pattern> patterns;

    public PatternCollection()
    {
      this.patterns = new List<Pattern>();
    }

    internal PatternCollection(ObjectSpec[] specs)
    {
      this.patterns = (specs ?? new ObjectSpec[0]).Select(s => new Pattern(s)).ToList();
    }

    /// <summary>
    /// A copy: later changes to either collection stay apart.
    /// </summary>
    public PatternCollection(PatternCollection other)
    {
      this.patterns = new List<Pattern>(other.patterns);
    }

    public int Count
    {
      get { return this.patterns.Count; }
    }

    public void Add(Pattern pattern)
    {
      this.patterns.Add(pattern);
    }

    public bool Contains(Pattern pattern)
    {
      return this.patterns.Contains(pattern);
    }

    public void Validate()
    {
      if (this.patterns.Count == 0)
      {
        throw new PatternCollectionBusinessException(PatternCollectionBusinessException.ReasonType.EmptyList);
      }
    }

    internal ObjectSpec[] ToSoapObject()
    {
      return this.patterns.Select(p => p.ToSoapObject()).ToArray();
    }

    public IEnumerator<Pattern> GetEnumerator()
    {
      return this.patterns.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }

  public class PatternCollectionBusinessException : BusinessException<PatternCollectionBusinessException.ReasonType>
  {
    public enum ReasonType
    {
      EmptyList
    }

    public PatternCollectionBusinessException(ReasonType reasonType) : base(reasonType)
    {
    }
  }
}

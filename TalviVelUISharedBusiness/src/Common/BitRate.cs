/*
 * Stores a non-negative bit rate as a double count of bits per second. The measure and unit are
 * converted on construction and can be converted back to any unit on request. Units step by powers
 * of 1000, not 1024.
 */
namespace TalviVel.UI.Shared.Business.Common
{
  using System;

  [Serializable]
  public class BitRate : BusinessObject
  {
    public enum Unit
    {
      BitsPerSecond,
      KilobitsPerSecond,
      MegabitsPerSecond,
      GigabitsPerSecond
    }

    private const UInt64 ONE_KILOBIT_PER_SECOND = 1000;
    private const UInt64 ONE_MEGABIT_PER_SECOND = 1000000;
    private const UInt64 ONE_GIGABIT_PER_SECOND = 1000000000;

    /// <summary>
    /// Validation and scaling happen in ConvertToBitsPerSecond, so an invalid measure throws here
    /// and no instance is created.
    /// </summary>
    public BitRate(double measure, Unit unit)
    {
      this.bitsPerSecond = this.ConvertToBitsPerSecond(measure, unit);
    }

    private double bitsPerSecond;
    public double BitsPerSecond
    {
      get
      {
        return this.bitsPerSecond;
      }
    }

    /// <summary>
    /// Divides the stored value by the unit's factor; for example 2,500,000 bps asked for in
    /// MegabitsPerSecond gives 2,500,000 / 1,000,000 = 2.5.
    /// </summary>
    public double ConvertToUnit(Unit unit)
    {
      switch (unit)
      {
        case Unit.BitsPerSecond:
          return this.bitsPerSecond;
        case Unit.KilobitsPerSecond:
          return this.bitsPerSecond / ONE_KILOBIT_PER_SECOND;
        case Unit.MegabitsPerSecond:
          return this.bitsPerSecond / ONE_MEGABIT_PER_SECOND;
        case Unit.GigabitsPerSecond:
          return this.bitsPerSecond / ONE_GIGABIT_PER_SECOND;
        default:
          throw new NotImplementedException("Unexpected unit value.");
      }
    }

    private double ConvertToBitsPerSecond(double measure, Unit unit)
    {
      // A negative measure throws OverflowException. NaN fails both this test and the range tests
      // below, so it is stored as NaN.
      if (measure < 0)
      {
        throw new OverflowException("Measure cannot be negative.");
      }

      switch (unit)
      {
        case Unit.BitsPerSecond:
          return measure;
        case Unit.KilobitsPerSecond:
          // Comparing against Double.MaxValue divided by the factor before multiplying keeps the
          // product finite; positive infinity also fails this test and throws.
          if (measure > Double.MaxValue / ONE_KILOBIT_PER_SECOND)
          {
            throw new OverflowException();
          }
          else
          {
            return measure * ONE_KILOBIT_PER_SECOND;
          }
        case Unit.MegabitsPerSecond:
          if (measure > Double.MaxValue / ONE_MEGABIT_PER_SECOND)
          {
            throw new OverflowException();
          }
          else
          {
            return measure * ONE_MEGABIT_PER_SECOND;
          }
        case Unit.GigabitsPerSecond:
          if (measure > Double.MaxValue / ONE_GIGABIT_PER_SECOND)
          {
            throw new OverflowException();
          }
          else
          {
            return measure * ONE_GIGABIT_PER_SECOND;
          }
        default:
          throw new NotImplementedException("Unexpected unit value.");
      }
    }
  }
}

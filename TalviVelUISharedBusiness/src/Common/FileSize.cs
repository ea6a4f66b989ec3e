/*
 * Holds a byte count and a display form scaled to the largest unit that keeps the number below
 * 1024, up to terabytes. Comparison, equality and hashing use only the original byte count.
 */
using System;

namespace TalviVel.UI.Shared.Business.Common
{
    [Serializable]
    public class FileSize : BusinessObject, IComparable
    {
        public enum DataUnit { BYTE, KB, MB, GB, TB }

        private ulong originalSize;
        private double displaySize;
        private DataUnit displayUnit;

        public double DisplaySize
        {
            get { return displaySize; }
        }
        public DataUnit DisplayUnit
        {
            get { return displayUnit; }
        }
        public ulong OriginalSize
        {
            get { return originalSize; }
        }
        
        public FileSize(long size)
        {
            if( size < 0 )
            {
                throw new ArgumentOutOfRangeException( "size", "Size value cannot be negative." );
            }
            // The negative check above makes this cast lossless.
            this.originalSize = (ulong)size;            
           
            // Below 1024 the exact byte count is shown, with no rounding.
            if( size < 1024 )
            {
                this.displaySize = size;
                this.displayUnit = DataUnit.BYTE;
            }
            else
            {              
                int unit = (int)DataUnit.KB;
                double unitSize = (double)( size / 1024.0 );
                // Each pass moves up one unit. For example, 1,572,864 gives 1536 KB, then 1.5 MB.
                // The TB cap stops the loop, so very large values stay in TB and show numbers of
                // 1024 or more.
                while( unitSize >= 1024 && unit < (int)DataUnit.TB )
                {
                    unitSize /= 1024;
                    unit++;
                }

                // Rounded to one decimal place, so 1,500 bytes gives 1.46484375 KB, shown as 1.5
                // KB. Sizes that differ in bytes can therefore display alike yet compare unequal.
                this.displaySize = Math.Round( unitSize, 1 );
                this.displayUnit = (DataUnit)unit;
            }            
        }

        public string ToLocalizedString()
        {
            // The unit text is looked up by its enum index, so the order of DataUnit must match
            // the text provider's entries.
            string translatedUnit = EnumTextProvider.GetText( typeof( DataUnit ), (int)displayUnit );
            return string.Format( "{0} {1}", displaySize, translatedUnit );
        }

        /// <summary>
        /// A null argument and an argument of any type other than FileSize both throw.
        /// </summary>
        public int CompareTo( object obj )
        {
            if( obj == null )
            {
                throw new ArgumentNullException( "obj" );
            }
            else if( obj is FileSize )
            {
                FileSize size = (FileSize)obj;
                return this.CompareTo( size );
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        private int CompareTo( FileSize obj )
        {            
            return originalSize.CompareTo( obj.originalSize );
        }

        public override string ToString()
        {
            return originalSize.ToString();
        }

        public static bool operator ==( FileSize a, FileSize b )
        {
            if( object.ReferenceEquals( a, b ) ) { return true; }
            if( object.ReferenceEquals( a, null ) ) { return false; }
            if( object.ReferenceEquals( b, null ) ) { return false; }
            // Two null references are equal through the ReferenceEquals check above. One null and
            // one non-null are unequal.
            return a.originalSize == b.originalSize;
        }
        public static bool operator !=( FileSize a, FileSize b )
        {
            return !( a == b );
        }
        public override bool Equals( object obj )
        {            
            if( !( obj is FileSize ) )
            {
                return false;
            }
            return this == (FileSize)obj;
        }
        public override int GetHashCode()
        {            
            // Hashes the same field that == compares, so equal sizes hash alike.
            return originalSize.GetHashCode();
        }
    }
}

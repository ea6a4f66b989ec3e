namespace TalviVel.Shared
{
    using System.Collections.Generic;

    public class Set<T> : HashSet<T>
    {
        public Set(params T[] items)
            : base(items)
        {
        }
    }
}

// Stand-in for the product's native message component: the logger messages are attached to.
using System;

namespace TalviVel.I18N
{
    /// <summary>
    /// The component's logger. The stand-in writes no log of its own.
    /// </summary>
    public class I18NLogger : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

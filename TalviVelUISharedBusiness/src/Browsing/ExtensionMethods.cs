/*
 * Lets a NodeType be tested against a list of types, as in type.In(a, b).
 */
using System;
using System.Linq;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public static class ExtensionMethods
    {
        public static bool In(this NodeType node, params NodeType[] nodes)
        {
            return nodes.Contains(node);
        }
    }
}

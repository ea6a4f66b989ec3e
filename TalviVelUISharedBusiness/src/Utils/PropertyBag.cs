/*
 * Holds loosely typed values under string keys. Set stores or replaces any value, including null,
 * and Get returns it only when it is an instance of the caller's T, otherwise logging and
 * throwing.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Utils
{
    public class PropertyBag
    {
        public const string IncludeAppAwareObjects = "IncludeAppAwareObjects";
        
        public bool Has(string key)
        {
            return properties.ContainsKey(key);
        }

        public T Get<T>(string key)
        {
            if (Has(key))
            {
                object result = properties[key];
                // A stored null fails this check for every T, so it is logged as type "null" and
                // raises InvalidOperationException rather than returning null.
                if (result is T)
                {
                    return (T) result;
                }
                LogManager.Logger.Error(String.Format("Key {0}: user expected type {1} but actual type was {2}", key, typeof (T).FullName, result == null ? "null" : result.GetType().FullName));
                throw new InvalidOperationException(key);
            }
            // An absent key raises KeyNotFoundException, so callers that may lack a key should
            // check Has first.
            throw new KeyNotFoundException(key);
        }

        public void Set(string key, object value)
        {
            properties[key] = value;
        }

        private IDictionary<string, object> properties = new Dictionary<string, object>();
    }
}

/*
 * Holds the one registry of map types and builds a mapper for a requested source and target pair.
 * Instance creates the factory lazily, and that construction fills the type list. Get then picks
 * the single registered type that implements the matching IMap and wraps a new instance of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Mappers;
using TalviVel.UI.Shared.Utility.Mapper;

namespace TalviVel.UI.Shared.DataAccess
{
    public sealed class MapperFactory
    {
        static volatile MapperFactory mapper;
        static object sync = new object();
        static IList<Type> maps;

        MapperFactory()
        {
            maps = new List<Type>();
            maps.Add(typeof(BansAutoUpgradeEventToAgentUpgradeEventMap));
            maps.Add(typeof(SoapVaultSettingsToBansVaultSettingsMap));
        }

        public static MapperFactory Instance
        {
            get
            {
                // Double-checked locking: the volatile field lets later calls skip the lock, and
                // the second check inside it stops two threads that both saw null from each
                // building a factory.
                if (mapper == null)
                {
                    lock (sync)
                    {
                        if (mapper == null)
                        {
                            mapper = new MapperFactory();
                        }
                    }
                }

                return mapper;
            }
        }

        public IMapper<TFrom, TTo> Get<TFrom, TTo>()
        {
            // SingleOrDefault throws if two registered types implement the same IMap pair, so each
            // pair may be registered only once.
            var type = maps.SingleOrDefault(t => 
                typeof(IMap<TFrom, TTo>).IsAssignableFrom(t)
            );

            if (type != null)
            {
                // Each call gets its own map instance, built from the type's public parameterless
                // constructor.
                return new Mapper<TFrom, TTo>((IMap<TFrom, TTo>)Activator.CreateInstance(type));
            }

            // Callers get null, not an exception, when no map is registered for the pair.
            return null;
        }
    }
}

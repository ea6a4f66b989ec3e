using System;
using Autofac;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.Factories;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Bridge
{
    public static class ContainerRegistration
    {
        private static IContainer _container;

        /// <summary>
        /// Wrapper around the container to ensure the container is not accessed before it is initialized
        /// </summary>
        public static IContainer Container => _container ?? InitializeContainer(null);

        /// <summary>
        /// Builds the container from the shared modules, the agent registrations and
        /// any custom registrations supplied by the caller
        /// </summary>
        public static IContainer InitializeContainer(Action<ContainerBuilder> customRegistrationAction)
        {
            var builder = new ContainerBuilder();

            // REGISTER MODULES
            builder.RegisterModule<SharedBusinessRegistrationModule>();
            builder.RegisterModule<SharedDataAccessRegistrationModule>();

            // REGISTER REGISTER CONCRETE TYPES
            builder.RegisterType<DirectAgentAccessFactory>().As<IAgentAccessFactory>();

            // REGISTER OBJECTS
            builder.RegisterType<NormalAgent>().Keyed<IAgent>(typeof(IAgent));

            // REGISTER DELEGATES
            builder.RegisterInstance<Func<string, ILog>>(
                fileName => { return new NLogFactory().CreateNLogLogger(fileName); });

            // Allow for custom registrations to occur prior to building the container
            customRegistrationAction?.Invoke(builder);

            // build the container
            _container = builder.Build();
            return _container;
        }
    }
}

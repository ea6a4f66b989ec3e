using Autofac;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Registers what the business layer offers to the container.
    /// </summary>
    public class SharedBusinessRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<AgentFactory>().As<IAgentFactory>();
        }
    }
}

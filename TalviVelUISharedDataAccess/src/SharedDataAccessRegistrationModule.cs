/*
 * Autofac module that reads two SQL connection strings and registers the database factories,
 * database wrappers, repository accessors and agent access factory built on them. Two
 * IDatabaseFactory instances are registered under separate names, so consumers choose the
 * user-management or the WebCC database explicitly with ResolveNamed. Every registration uses a
 * lambda or RegisterType with no lifetime setting, so nothing is built until it is resolved, and
 * Autofac creates a new instance for each resolution.
 */
using System;
using System.Configuration;

using Autofac;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Factories;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;


namespace TalviVel.UI.Shared.DataAccess
{
   /// <summary>
   /// Class provides a configuration of autofac container
   /// to register and provide all needed interfaces for DataAccess library
   /// </summary>
   public class SharedDataAccessRegistrationModule : Module
   {
      private const string WebCCFactoryName = "WebCCFactory";
      private const string UserManagementFactoryName = "UserManagementFactory";
      private const string UserManagementConnectionStringName = "UserManagement.Sql.Connection";
      private const string WebCCConnectionStringName = "WebCC.Sql.Connection";

      /// <summary>
      /// Override to add registrations to the container.
      /// </summary>
      /// <param name="builder">The builder through which components can be registered.</param>
      protected override void Load(ContainerBuilder builder)
      {
         // Each connection string is read from the connectionStrings section first and falls back
         // to an appSettings entry with the same key. If both are missing, the value is null and
         // is passed on as is.
         string userManagementConnectionString = ConfigurationManager.ConnectionStrings[UserManagementConnectionStringName]?.ConnectionString ?? ConfigurationManager.AppSettings[UserManagementConnectionStringName];
         string webCCConnectionString = ConfigurationManager.ConnectionStrings[WebCCConnectionStringName]?.ConnectionString ?? ConfigurationManager.AppSettings[WebCCConnectionStringName]; 

         builder.Register(cc => new SqlServerDatabaseFactory(webCCConnectionString))
                .Named<IDatabaseFactory>(SharedDataAccessRegistrationModule.WebCCFactoryName);

         builder.Register(cc => new SqlServerDatabaseFactory(userManagementConnectionString))
                .Named<IDatabaseFactory>(SharedDataAccessRegistrationModule.UserManagementFactoryName);

         builder.Register(cc => new UserManagementDatabase(userManagementConnectionString))
                .As<IUserManagementDatabase>();

         // The user repository is the only accessor here that is bound to the user-management
         // factory; every other consumer below resolves the WebCC factory.
         builder.Register(cc => new DatabaseUserRepositoryAccess(cc.ResolveNamed<IDatabaseFactory>(SharedDataAccessRegistrationModule.UserManagementFactoryName),
                                                                 cc.Resolve<IUserManagementDatabase>()))
                .As<IUserRepositoryAccess>();

         builder.Register(cc => new WebCcDatabase(webCCConnectionString))
                .As<IWebCcDatabase>();

         builder.Register(cc => new DefaultRetentionRepositoryAccess(cc.ResolveNamed<IDatabaseFactory>(SharedDataAccessRegistrationModule.WebCCFactoryName)))
                .As<IDefaultRetentionRepositoryAccess>();

         builder.Register(cc => new DatabaseAgentLocator(cc.ResolveNamed<IDatabaseFactory>(SharedDataAccessRegistrationModule.WebCCFactoryName)))
                .As<IAgentLocator>();

         builder.RegisterType<buagent_management>()
                .As<Ibuagent_management>();

         // The context passed to the lambda is only valid during that resolution, so
         // IComponentContext is resolved and captured. Each call of the returned Func then
         // resolves a new Ibuagent_management and wraps it in a fresh BamsService.
         builder.Register<Func<IBamsService>>(cc =>
         {
            var context = cc.Resolve<IComponentContext>();
            return () => new BamsService(context.Resolve<Ibuagent_management>());
         });

         // Directly, or through the user repository and the Func, this pulls in every registration
         // above it, so removing any of them stops IAgentAccessFactory from resolving.
         builder.Register(cc => new DatabaseAssistedAgentAccessFactory(cc.Resolve<IAgentLocator>(),
                                                                           cc.ResolveNamed<IDatabaseFactory>(SharedDataAccessRegistrationModule.WebCCFactoryName),
                                                                           cc.Resolve<IWebCcDatabase>(),
                                                                           cc.Resolve<IDefaultRetentionRepositoryAccess>(),
                                                                           cc.Resolve<IUserRepositoryAccess>(),
                                                                           cc.Resolve<Func<IBamsService>>()))
            .As<IAgentAccessFactory>();

         // Registered without As, so it resolves only as its own concrete type.
         builder.Register(cc => new AmpPrefixRegistrator(cc.ResolveNamed<IDatabaseFactory>(SharedDataAccessRegistrationModule.WebCCFactoryName)));

         base.Load(builder);
      }
   }
}

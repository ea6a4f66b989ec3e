using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Linq;

namespace TalviVel.UI.Shared.I18NBridge
{
	public class ManagedWrapper
	{
        static ManagedWrapper()
        {
            // Set up the remote path and override the assembly resolution events.

            string nativeDLLpath = ConfigurationManager.AppSettings.Get("NativeDLLPath");
            if (nativeDLLpath != null)
            {
                //If the current nativeDLLpath is not absolute path
                //Resolve this path into an absolute path
                if (!Path.IsPathRooted(nativeDLLpath))
                    nativeDLLpath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nativeDLLpath));

                AddToProcessPath(nativeDLLpath);

                AppDomain.CurrentDomain.AssemblyResolve +=
                    new ResolveEventHandler(ResolveAssembly);
            }
        }

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            AssemblyName assemblyName = new AssemblyName(args.Name);
            string dllName = assemblyName.Name;

            if (dllName == "I18NComponent")
            {
                string tempPath;

                if (!Path.IsPathRooted(ConfigurationManager.AppSettings["NativeDLLPath"]))
                {
                    tempPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["NativeDLLPath"], dllName + ".dll"));
                }
                else
                {
                    tempPath = Path.Combine(ConfigurationManager.AppSettings["NativeDLLPath"], dllName + ".dll");
                }

                return Assembly.LoadFile(tempPath);
            }
            return null;
        }

        static void AddToProcessPath(string additionalPath)
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.Split(';').Contains(additionalPath))
            {
                string newPath = path + ";" + additionalPath;
                Environment.SetEnvironmentVariable("PATH", newPath, EnvironmentVariableTarget.Process);
            }
        }

		public static int Initialize()
		{
			try
			{
				return TalviVel.I18N.ManagedWrapper.Initialize();
			}
			catch( TalviVel.I18N.I18NException ex )
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex);
			}
		}

		public static int Terminate()
		{
			try
			{
				return TalviVel.I18N.ManagedWrapper.Terminate();
			}
			catch( TalviVel.I18N.I18NException ex )
			{
				// Rethrow it but using the Managed C# wrapper class for the I18N Object.
				throw new I18NException(ex.Message, ex);
			}
		}
	}
}

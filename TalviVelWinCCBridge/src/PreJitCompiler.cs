namespace TalviVel.WinCC.Bridge
{
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Compiles the methods of assemblies ahead of their first call, so that dialogs open faster.
    /// </summary>
    public class PreJitCompiler
    {
        /// <summary>
        /// Pre-compiles every non-abstract, non-generic method of the named assemblies.
        /// </summary>
        /// <param name="assemblyNames">Assembly names, with or without the .dll extension.</param>
        public void PreCompileAssemblies(string[] assemblyNames)
        {
            foreach (var assemblyName in assemblyNames)
            {
                var assembly = Assembly.Load(Path.GetFileNameWithoutExtension(assemblyName));
                foreach (var type in assembly.GetTypes())
                {
                    foreach (var method in type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static))
                    {
                        if (!method.IsAbstract && !method.ContainsGenericParameters)
                        {
                            RuntimeHelpers.PrepareMethod(method.MethodHandle);
                        }
                    }
                }
            }
        }
    }
}

// Stand-in for the native central monitor, the host program that is not part of this project: it does the host's
// part and no more. It creates ComBridge as COM does (the class registered under the bridge's ProgId, through its
// parameterless constructor), calls Initialize with its window handle, then calls the ComBridge method named on its
// command line with the arguments given there (out parameters take none), and prints the result and the out and ref
// values. Under Mono it stops where WPF starts; on Windows it runs.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TalviVel.CentralMonitor
{
    public static class Program
    {
        private const string BridgeProgId = "TalviVel.WinCC.Bridge.ComBridge";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: CentralMonitor <ComBridge method> [arguments, out parameters left out]");
                return 2;
            }

            Type[] types;
            try
            {
                types = Assembly.Load("WinCC.Bridge").GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Without WPF (under Mono) the types that derive from WPF classes do not load.
                types = e.Types;
            }

            Type bridgeType = types.First(t => t != null && t.GetCustomAttribute<ProgIdAttribute>()?.Value == BridgeProgId);
            object bridge = Activator.CreateInstance(bridgeType);
            bridgeType.GetMethod("Initialize").Invoke(bridge, new object[] { Process.GetCurrentProcess().MainWindowHandle });

            string[] given = args.Skip(1).ToArray();
            MethodInfo method = bridgeType.GetMethods()
                .First(m => m.Name == args[0] && m.GetParameters().Count(p => !p.IsOut) == given.Length);
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            int next = 0;
            for (int i = 0; i < parameters.Length; i++)
            {
                if (!parameters[i].IsOut)
                {
                    Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
                    values[i] = Convert.ChangeType(given[next++], type, CultureInfo.InvariantCulture);
                }
            }

            object result = method.Invoke(bridge, values);
            Console.WriteLine("result: {0}", result);
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType.IsByRef)
                {
                    Console.WriteLine("{0}: {1}", parameters[i].Name, values[i]);
                }
            }

            return 0;
        }
    }
}

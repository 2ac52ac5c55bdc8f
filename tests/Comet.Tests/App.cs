using System;
using System.Linq;
using System.Reflection;

namespace Comet.Tests
{
    /// <summary>
    /// Calls comet's internal classes (CSVHelper, OssHelper) through reflection: under Mono, a
    /// direct call into another assembly's internals makes the runtime read all of comet.exe's
    /// assembly attributes, and its WPF ones (ThemeInfo, content files) cannot be loaded there.
    /// </summary>
    internal static class App
    {
        private static readonly Assembly Comet = typeof(comet.TiffHelp).Assembly;

        public static object Call(string typeName, string method, params object[] args)
        {
            Type type = Comet.GetType(typeName, true);
            Type[] types = args.Select(a => a.GetType()).ToArray();
            MethodInfo m = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static, null, types, null);
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static object Get(string typeName, string field)
        {
            return Comet.GetType(typeName, true).GetField(field, BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }
    }
}

// Stand-in for DevExpress (not served here): DeserializationSettings, the list of types and assemblies a report layout
// may load. The registrations are kept; nothing here reads serialized layouts that would need them. Written from the calls in src/, built on WinForms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Utils
{
    public static partial class DeserializationSettings
    {
        private static readonly HashSet<Type> trustedClasses = new HashSet<Type>();
        private static readonly HashSet<string> trustedClassNames = new HashSet<string>(StringComparer.Ordinal);
        private static readonly HashSet<string> trustedAssemblies = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterTrustedClass(Type type)
        {
            if (type != null) lock (trustedClasses) trustedClasses.Add(type);
        }

        /// <summary>Trusts a class by its full name, e.g. "LORBETOR._4.BarkodUrunModel".</summary>
        public static void RegisterTrustedClass(string typeName)
        {
            if (!string.IsNullOrEmpty(typeName)) lock (trustedClassNames) trustedClassNames.Add(typeName);
        }

        public static void RegisterTrustedAssembly(Assembly assembly)
        {
            if (assembly != null) RegisterTrustedAssembly(assembly.GetName().Name);
        }

        public static void RegisterTrustedAssembly(string assemblyName)
        {
            if (!string.IsNullOrEmpty(assemblyName)) lock (trustedAssemblies) trustedAssemblies.Add(assemblyName);
        }
    }
}

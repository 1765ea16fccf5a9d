/*
 * Creates objects through reflection, from a type name or a Type. The CreateOrThrow overloads all
 * end in Assembly.CreateInstance and let exceptions pass through. The Create overloads wrap them
 * and turn any exception into null. The crossAssembly variants find the assembly by trying shorter
 * and shorter dotted prefixes of the type name.
 */
using System;
using System.Reflection;

namespace VelraVia.Authorize
{
    public static class ReflectObject
    {
        /// <summary>
        /// Assembly.CreateInstance returns null rather than throwing when the type is not found in
        /// that assembly.
        /// </summary>
        public static object CreateOrThrow(Assembly assembly, string typeName)
        {
            if (assembly == null || string.IsNullOrEmpty(typeName))
                throw new ArgumentNullException();
            return assembly.CreateInstance(typeName);
        }

        public static T CreateOrThrow<T>(string typeName, bool crossAssembly) where T : class
        {
            object instance = CreateOrThrow(typeName, crossAssembly);
            // The cast throws InvalidCastException when the instance is not a T. The Create<T>
            // overloads use as instead, so they yield null.
            return instance == null ? default(T) : (T)instance;
        }

        public static object CreateOrThrow(string typeName, bool crossAssembly)
        {
            if (crossAssembly)
            {
                if (string.IsNullOrEmpty(typeName))
                    throw new ArgumentNullException();

                string aname = typeName.Trim();
                // The type name minus its last segment is the first assembly name tried. For
                // example, "A.B.C.Form1" tries A.B.C, then A.B, then A, and stops at the first one
                // that loads.
                int pos = aname.LastIndexOf('.');
                Assembly assembly = null;
                string anamepart = aname.Substring(0, pos);
                while (!string.IsNullOrEmpty(anamepart) && assembly == null)
                {
                    try
                    {
                        assembly = Assembly.Load(anamepart);
                    }
                    catch { }
                    if (assembly == null)
                    {
                        pos = anamepart.LastIndexOf('.');
                        anamepart = pos < 0 ? string.Empty : anamepart.Substring(0, pos);
                    }
                }
                // When no prefix loads, the result is null rather than an exception. Otherwise the
                // original typeName is looked up inside the loaded assembly.
                return assembly == null ? null : CreateOrThrow(assembly, typeName);
            }
            return CreateOrThrow(typeName);
        }

        public static T CreateOrThrow<T>(string typeName) where T : class
        {
            object instance = CreateOrThrow(typeName);
            return instance == null ? default(T) : (T)instance;
        }

        public static T CreateOrThrow<T>(Type type) where T : class
        {
            object instance = CreateOrThrow(type);
            return instance == null ? null : instance as T;
        }

        public static object CreateOrThrow(string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and the Type overload then
            // throws ArgumentNullException.
            return CreateOrThrow(Type.GetType(typeName));
        }

        public static object CreateOrThrow(Type type)
        {
            if (type == null)
                throw new ArgumentNullException();
            return CreateOrThrow(type.Assembly, type.FullName);
        }

        public static object Create(string type)
        {
            return Create(Type.GetType(type));
        }

        public static object Create(Type type)
        {
            try
            {
                return CreateOrThrow(type);
            }
            catch
            {
                return null;
            }
        }

        public static T Create<T>(string typeName) where T : class
        {
            object instance = Create(typeName);
            return instance == null ? default(T) : instance as T;
        }

        public static T Create<T>(Type type) where T : class
        {
            object instance = Create(type);
            return instance == null ? null : instance as T;
        }

        public static object Create(string typeName, bool crossAssembly)
        {
            try
            {
                return CreateOrThrow(typeName, crossAssembly);
            }
            catch
            {
                return null;
            }
        }

        public static T Create<T>(string typeName, bool crossAssembly) where T : class
        {
            try
            {
                return CreateOrThrow<T>(typeName, crossAssembly);
            }
            catch
            {
                return default(T);
            }
        }
    }
}

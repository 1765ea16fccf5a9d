/*
 * Creates object instances by reflection from an Assembly and type name, a Type, or a type name
 * string. The CreateOrThrow overloads all end in Assembly.CreateInstance with the type's full name
 * and let exceptions through, while the Create overloads catch them and give null instead. The
 * generic overloads convert the result: some with a hard cast that throws on a wrong type, others
 * with 'as', which gives null.
 */
using System;
using System.Reflection;

namespace  MeldeNix
{

    /// <summary>
    /// 反射调用类
    /// </summary>
    public static class ReflectObject
    {
        /// <summary>
        /// 利用反射构造程序集指定的类型实例。
        /// </summary>
        public static object CreateOrThrow(Assembly assembly, string typeName)
        {
            // A null assembly or empty name throws; a name the assembly does not contain makes
            // CreateInstance return null instead.
            if (null == assembly || string.IsNullOrEmpty(typeName))
                throw new System.ArgumentNullException();

            return assembly.CreateInstance(typeName);
        }

        /// <summary>
        /// 利用反射构造指定的类实例
        /// </summary>
        public static T CreateOrThrow<T>(string typeName, bool crossAssembly) where T : class
        {
            object obj = CreateOrThrow(typeName, crossAssembly);
            // Hard cast: an object of another type throws InvalidCastException rather than giving
            // null.
            return obj != null ? (T)obj : default(T);
        }

        /// <summary>
        /// 利用反射构造指定的类实例
        /// </summary>
        public static object CreateOrThrow(string typeName, bool crossAssembly)
        {
            if (crossAssembly)
            {
                if (string.IsNullOrEmpty(typeName))
                    throw new System.ArgumentNullException();
                typeName = typeName.Trim();
                int idx = typeName.LastIndexOf('.');
                string name = typeName.Substring(idx + 1);
                Assembly assembly = null;
                // For 'A.B.C.Widget' the first candidate assembly name is 'A.B.C'; a name with no
                // dot makes Substring(0, -1) throw ArgumentOutOfRangeException.
                string lib = typeName.Substring(0, idx);

                // Tries ever shorter prefixes, 'A.B.C', then 'A.B', then 'A'; once the last
                // segment fails as well, LastIndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException.
                while (!string.IsNullOrEmpty(lib) && null == assembly)
                {
                    try
                    {
                        assembly = Assembly.Load(lib);
                    }
                    catch 
                    {
                    }
                    if (null == assembly)
                    {
                        idx = lib.LastIndexOf('.');
                        lib = lib.Substring(0, idx);
                    }
                }
                // The full trimmed type name, not the short name, is looked up inside the loaded
                // assembly.
                return null == assembly ? null : CreateOrThrow(assembly, typeName);
            }
            else
            {
                // Without crossAssembly only Type.GetType is used, which finds types outside the
                // calling assembly and mscorlib only by assembly-qualified name.
                return CreateOrThrow(typeName);
            }
        }

        /// <summary>
        /// 利用反射构造类名为typeName的类实例
        /// </summary>
        public static T CreateOrThrow<T>(string typeName) where T : class
        {
            object obj = CreateOrThrow(typeName);
            return obj != null ? (T)obj : default(T);
        }

        /// <summary>
        /// 利用反射构造类型为type的类实例
        /// </summary>
        public static T CreateOrThrow<T>(Type type) where T : class
        {
            object obj = CreateOrThrow(type);
            // Uses 'as', so a wrong type gives null here, unlike the string overloads.
            return obj != null ? obj as T : default(T);
        }

        /// <summary>
        /// 利用反射构造类名为typeName的类实例
        /// </summary>
        public static object CreateOrThrow(string typeName)
        {
            // Type.GetType gives null for an unknown name, which the Type overload turns into
            // ArgumentNullException.
            return CreateOrThrow(Type.GetType(typeName));
        }

        /// <summary>
        /// 利用反射构造类型为type的类实例
        /// </summary>
        public static object CreateOrThrow(Type type)
        {
            if (null == type)
                throw new System.ArgumentNullException();
            return CreateOrThrow(type.Assembly, type.FullName);
        }

        /// <summary>
        /// 利用反射构造类名为typeName的类实例
        /// </summary>
        public static object Create(string type)
        {
            return Create(Type.GetType(type));
        }

        /// <summary>
        /// 利用反射构造类型为type的类实例
        /// </summary>
        public static object Create(Type type)
        {
            try
            {
                // Any exception, including the ArgumentNullException for an unknown type, becomes
                // a null result.
                return CreateOrThrow(type);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 利用反射构造类名为typeName的类实例
        /// </summary>
        public static T Create<T>(string typeName) where T : class
        {
            object obj = Create(typeName);
            return obj != null ? obj as T : default(T);
        }

        /// <summary>
        /// 利用反射构造类型为type的类实例
        /// </summary>
        public static T Create<T>(Type type) where T : class
        {
            object obj = Create(type);
            return obj != null ? obj as T : default(T);
        }

        /// <summary>
        /// 利用反射构造指定的类实例
        /// </summary>
        public static object Create(string typeName, bool crossAssembly)
        {
            try
            {
                return CreateOrThrow(typeName, crossAssembly);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 利用反射构造指定的类实例
        /// </summary>
        public static T Create<T>(string typeName, bool crossAssembly) where T : class
        {
            try
            {
                // Also catches the InvalidCastException of the hard cast, so a wrong type yields
                // null.
                return CreateOrThrow<T>(typeName, crossAssembly);
            }
            catch { }
            return default(T);
        }
    }
}

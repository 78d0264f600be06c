// Stand-in for ILRuntime's type and method handles (ILRuntime.CLR.TypeSystem, ILRuntime.CLR.Method, ILRuntime.Runtime.Intepreter): thin wrappers over System.Reflection.
using System;
using System.Reflection;
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    /// <summary>A type known to the domain.</summary>
    public interface IType
    {
        /// <summary>A method by name and parameter count (instance or static, any visibility), or null.</summary>
        IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
    }

    /// <summary>A type of the hot-fix assembly.</summary>
    public class ILType : IType
    {
        private readonly Type m_Type;

        internal ILType(Type type)
        {
            m_Type = type;
        }

        public string FullName
        {
            get { return m_Type.FullName.Replace('+', '/'); }
        }

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            if (declaredOnly)
            {
                flags |= BindingFlags.DeclaredOnly;
            }
            for (Type t = m_Type; t != null; t = declaredOnly ? null : t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                    {
                        return new ILMethod(m);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates an object of this type; with callDefaultConstructor false the object is left
        /// uninitialised (no constructor runs). The object itself is returned: the host passes it
        /// back to AppDomain.Invoke as the instance.
        /// </summary>
        public object Instantiate(bool callDefaultConstructor = true)
        {
            if (callDefaultConstructor)
            {
                return Activator.CreateInstance(m_Type, true);
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(m_Type);
        }
    }
}

namespace ILRuntime.CLR.Method
{
    /// <summary>A method known to the domain.</summary>
    public interface IMethod
    {
    }

    /// <summary>A method of a hot-fix type.</summary>
    public class ILMethod : IMethod
    {
        private readonly MethodInfo m_Method;

        internal ILMethod(MethodInfo method)
        {
            m_Method = method;
        }

        /// <summary>The .NET method behind it.</summary>
        public MethodInfo ReflectionMethodInfo
        {
            get { return m_Method; }
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    /// <summary>
    /// An object of a hot-fix type as adaptors see it. In this stand-in hot-fix objects are native
    /// objects; this wrapper only carries one.
    /// </summary>
    public class ILTypeInstance
    {
        /// <summary>The native object.</summary>
        public object CLRInstance { get; private set; }
    }
}

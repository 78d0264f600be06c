// Stand-in for ILRuntime's type and method handles (ILRuntime.CLR.TypeSystem, ILRuntime.CLR.Method, ILRuntime.Runtime.Intepreter): thin wrappers over System.Reflection.
using System;
using System.Reflection;
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    /// <summary>A type known to the domain.</summary>
    public interface IType
    {
        string FullName { get; }

        string Name { get; }

        /// <summary>The .NET type behind it.</summary>
        Type ReflectionType { get; }

        /// <summary>A method by name and parameter count (instance or static, any visibility), or null.</summary>
        IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
    }

    /// <summary>A type of the hot-fix assembly.</summary>
    public class ILType : IType
    {
        private readonly ILRuntime.Runtime.Enviorment.AppDomain m_AppDomain;
        private readonly Type m_Type;

        internal ILType(ILRuntime.Runtime.Enviorment.AppDomain appDomain, Type type)
        {
            m_AppDomain = appDomain;
            m_Type = type;
        }

        public string FullName
        {
            get { return m_Type.FullName.Replace('+', '/'); }
        }

        public string Name
        {
            get { return m_Type.Name; }
        }

        public Type ReflectionType
        {
            get { return m_Type; }
        }

        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain
        {
            get { return m_AppDomain; }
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
                        return new ILMethod(this, m);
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
    using ILRuntime.CLR.TypeSystem;

    /// <summary>A method known to the domain.</summary>
    public interface IMethod
    {
        string Name { get; }

        int ParameterCount { get; }

        bool IsStatic { get; }

        IType DeclearingType { get; }
    }

    /// <summary>A method of a hot-fix type.</summary>
    public class ILMethod : IMethod
    {
        private readonly IType m_Type;
        private readonly MethodInfo m_Method;

        internal ILMethod(IType type, MethodInfo method)
        {
            m_Type = type;
            m_Method = method;
        }

        public string Name
        {
            get { return m_Method.Name; }
        }

        public int ParameterCount
        {
            get { return m_Method.GetParameters().Length; }
        }

        public bool IsStatic
        {
            get { return m_Method.IsStatic; }
        }

        public IType DeclearingType
        {
            get { return m_Type; }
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
    using ILRuntime.CLR.TypeSystem;

    /// <summary>
    /// An object of a hot-fix type as adaptors see it. In this stand-in hot-fix objects are native
    /// objects; this wrapper only carries one together with its type.
    /// </summary>
    public class ILTypeInstance
    {
        public ILTypeInstance(ILType type, object clrInstance)
        {
            Type = type;
            CLRInstance = clrInstance;
        }

        public ILType Type { get; private set; }

        /// <summary>The native object.</summary>
        public object CLRInstance { get; private set; }

        public override string ToString()
        {
            return CLRInstance != null ? CLRInstance.ToString() : base.ToString();
        }
    }
}

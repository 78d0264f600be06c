// Stand-in for ILRuntime's AppDomain, DelegateManager and cross-binding adaptors (ILRuntime.Runtime.Enviorment): runs the hot-fix assembly natively through System.Reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Intepreter;
using Mono.Cecil.Cil;

namespace ILRuntime.Runtime.Enviorment
{
    /// <summary>
    /// The hot-fix domain. LoadAssembly loads the assembly into the process as a normal .NET
    /// assembly (so hot-fix code runs at native speed and shares the process's types); the
    /// domain lists its types by full name and invokes their methods by reflection.
    /// </summary>
    public class AppDomain
    {
        public AppDomain()
        {
            LoadedTypes = new Dictionary<string, IType>();
            DelegateManager = new DelegateManager();
        }

        /// <summary>Every type of the loaded assemblies, keyed by full name ("Namespace.Type", nested "Outer/Inner").</summary>
        public Dictionary<string, IType> LoadedTypes { get; private set; }

        public DelegateManager DelegateManager { get; private set; }

        /// <summary>
        /// Loads an assembly image (and its symbols when given). If the process already holds an
        /// assembly of the same name, or the application ships it (a test that references it),
        /// that one is used, so static state is shared with the rest of the process; otherwise the
        /// image is loaded into the default load context. The symbol reader provider is not needed
        /// by the runtime loader and is only accepted.
        /// </summary>
        public void LoadAssembly(Stream stream, Stream symbol, ISymbolReaderProvider symbolReader)
        {
            byte[] image = ReadAll(stream);
            byte[] symbols = symbol != null ? ReadAll(symbol) : null;
            Assembly assembly = FindSameAssembly(image);
            if (assembly == null)
            {
                if (symbols != null)
                {
                    try
                    {
                        assembly = AssemblyLoadContext.Default.LoadFromStream(new MemoryStream(image), new MemoryStream(symbols));
                    }
                    catch (BadImageFormatException)
                    {
                        // Symbols in a format the runtime cannot read: load the code alone.
                        assembly = null;
                    }
                }
                if (assembly == null)
                {
                    assembly = AssemblyLoadContext.Default.LoadFromStream(new MemoryStream(image));
                }
            }
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (Type t in types)
            {
                ILType type = new ILType(t);
                LoadedTypes[type.FullName] = type;
            }
        }

        /// <summary>Calls a method on an instance (an ILTypeInstance or the object itself; null for static methods).</summary>
        public object Invoke(IMethod m, object instance, params object[] p)
        {
            if (m == null)
            {
                throw new ArgumentNullException("m", "ILRuntime stand-in: method not found");
            }
            MethodInfo info = ((ILMethod)m).ReflectionMethodInfo;
            object target = instance is ILTypeInstance ilInstance ? ilInstance.CLRInstance : instance;
            object[] args = p ?? new object[0];
            if (args.Length != info.GetParameters().Length)
            {
                Array.Resize(ref args, info.GetParameters().Length);
            }
            try
            {
                return info.Invoke(info.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Takes an adaptor; native hot-fix code derives from host types directly, so none is needed to run.</summary>
        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>An already loaded (or application-shipped) assembly with the image's name, or null.</summary>
        private static Assembly FindSameAssembly(byte[] image)
        {
            AssemblyName name;
            using (PEReader pe = new PEReader(new MemoryStream(image)))
            {
                name = pe.GetMetadataReader().GetAssemblyDefinition().GetAssemblyName();
            }
            foreach (Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!a.IsDynamic && string.Equals(a.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return a;
                }
            }
            string tpa = AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string;
            if (!string.IsNullOrEmpty(tpa))
            {
                foreach (string path in tpa.Split(Path.PathSeparator))
                {
                    if (string.Equals(Path.GetFileNameWithoutExtension(path), name.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return AssemblyLoadContext.Default.LoadFromAssemblyName(name);
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Takes the delegate shapes and convertors the host registers. Hot-fix code here makes native
    /// delegates of the exact host types, so nothing has to be registered or converted.
    /// </summary>
    public class DelegateManager
    {
        internal DelegateManager()
        {
        }

        public void RegisterMethodDelegate<T1>()
        {
        }

        public void RegisterMethodDelegate<T1, T2>()
        {
        }

        public void RegisterMethodDelegate<T1, T2, T3, T4>()
        {
        }

        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action)
        {
        }
    }

    /// <summary>
    /// Base of an adaptor that lets interpreted code derive from a host type. Kept for the
    /// project's adaptors; the stand-in never needs to create adaptor instances.
    /// </summary>
    public abstract class CrossBindingAdaptor
    {
        /// <summary>The host class or interface being adapted.</summary>
        public abstract Type BaseCLRType { get; }

        /// <summary>Several host interfaces at once (BaseCLRType is then null).</summary>
        public virtual Type[] BaseCLRTypes
        {
            get { return null; }
        }

        /// <summary>The adaptor class that stands for the interpreted object on the host side.</summary>
        public abstract Type AdaptorType { get; }

        /// <summary>Makes the host-side adaptor object for an interpreted instance.</summary>
        public abstract object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance);
    }

    /// <summary>Implemented by adaptor objects: the interpreted instance they wrap.</summary>
    public interface CrossBindingAdaptorType
    {
    }
}

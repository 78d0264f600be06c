/*
 * For each hot-fix iterator instance, the adaptor gives the host a CLR object, so host code that
 * expects an IEnumerator can step through it. The nested Adaptor holds no state of its own beyond
 * the wrapped ILTypeInstance. Every call is passed on to that instance's CLRInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;

namespace GameMain
{
    /// <summary>
    /// Cross-binding adaptor that lets hot-fix iterators (coroutines) run as host IEnumerators:
    /// it adapts IEnumerator&lt;object&gt;, IEnumerator and IDisposable, and its Adaptor forwards
    /// each call to the hot-fix object it wraps.
    /// </summary>
    public class CoroutineAdapter : CrossBindingAdaptor
    {
        /// <summary>
        /// Null here, because what is adapted is the set of three interfaces listed in BaseCLRTypes
        /// rather than one base type.
        /// </summary>
        public override Type BaseCLRType
        {
            get { return null; }
        }

        public override Type[] BaseCLRTypes
        {
            get { return new Type[] { typeof(IEnumerator<object>), typeof(IEnumerator), typeof(IDisposable) }; }
        }

        public override Type AdaptorType
        {
            get { return typeof(Adaptor); }
        }

        /// <summary>
        /// Every call makes a fresh Adaptor around the given hot-fix instance. Nothing is cached or
        /// shared between calls.
        /// </summary>
        public override object CreateCLRInstance(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            return new Adaptor(instance);
        }

        /// <summary>
        /// The host-side view of one hot-fix iterator.
        /// </summary>
        public class Adaptor : IEnumerator<object>, IEnumerator, IDisposable, CrossBindingAdaptorType
        {
            private ILTypeInstance instance;

            public Adaptor(ILTypeInstance instance)
            {
                this.instance = instance;
            }

            public ILTypeInstance ILInstance
            {
                get { return instance; }
            }

            /// <summary>
            /// CLRInstance is cast on every use, and Current, MoveNext and Reset all go through
            /// this cast. A non-null CLRInstance that is not an IEnumerator makes them throw
            /// InvalidCastException.
            /// </summary>
            private IEnumerator Enumerator
            {
                get { return (IEnumerator)instance.CLRInstance; }
            }

            public object Current
            {
                get { return Enumerator.Current; }
            }

            public bool MoveNext()
            {
                return Enumerator.MoveNext();
            }

            public void Reset()
            {
                Enumerator.Reset();
            }

            /// <summary>
            /// Unlike the enumerator members, Dispose accepts an instance that is not IDisposable,
            /// and then it does nothing.
            /// </summary>
            public void Dispose()
            {
                IDisposable disposable = instance.CLRInstance as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            /// <summary>
            /// This returns the wrapped hot-fix object's text, so logs show that object rather than
            /// the adaptor.
            /// </summary>
            public override string ToString()
            {
                return instance.ToString();
            }
        }
    }
}

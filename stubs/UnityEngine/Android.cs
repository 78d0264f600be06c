// Stand-in for Unity's Android Java bridge (engine stand-in): there is no Android device, so calls only log.
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Debug.Log("AndroidJavaObject: new " + className + " (no Android device)");
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJava: " + m_ClassName + "." + fieldName + " (no Android device)");
            // Gives default(T) where Unity reads the Java static field.
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + m_ClassName + "." + methodName + "() (no Android device)");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + m_ClassName + "." + methodName + "() (no Android device)");
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + m_ClassName + "." + methodName + "() (no Android device)");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + m_ClassName + "." + methodName + "() (no Android device)");
            return default(T);
        }

        /// <summary>
        /// Nothing to release here; Unity's Dispose frees the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}

/*
 * Binds one method of a hot-fix object, found by name and parameter count in the hot-fix
 * component's ILRuntime domain, and calls it through that domain with zero to three arguments. The
 * domain and the type must already be loaded before construction.
 */
using ILRuntime.CLR.Method;

namespace GameMain
{
    /// <summary>
    /// 代码热更脚本的函数
    /// </summary>
    public class ILInstanceMethod
    {
        private object m_HotfixInstance;

        private IMethod m_Method;

        private object[] m_Params;

        public ILInstanceMethod(object hotfixInstance,string typeName,string methodName,int paramCount)
        {
            this.m_HotfixInstance = hotfixInstance;

            this.m_Method = GameEntry.MyHotFixComponent.AppDoMainInstance.LoadedTypes[typeName].GetMethod(methodName, paramCount, false);
            // One array is kept and overwritten on each call. An overload with more arguments than
            // paramCount throws IndexOutOfRangeException, and Invoke() on a method that has
            // parameters passes whatever values remain in the array from earlier calls.
            this.m_Params = new object[paramCount];
        }


        public void Invoke()
        {
            GameEntry.MyHotFixComponent.AppDoMainInstance.Invoke(m_Method, m_HotfixInstance,m_Params);
        }

        public void Invoke(object a)
        {
            m_Params[0] = a;
            GameEntry.MyHotFixComponent.AppDoMainInstance.Invoke(m_Method, m_HotfixInstance, m_Params);
        }



        public void Invoke(object a,object b)
        {
            m_Params[0] = a;
            m_Params[1] = b;
            GameEntry.MyHotFixComponent.AppDoMainInstance.Invoke(m_Method, m_HotfixInstance, m_Params);
        }

        public void Invoke(object a, object b,object c)
        {
            m_Params[0] = a;
            m_Params[1] = b;
            m_Params[2] = c;
            GameEntry.MyHotFixComponent.AppDoMainInstance.Invoke(m_Method, m_HotfixInstance, m_Params);
        }
    }
}

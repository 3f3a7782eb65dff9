// Stand-in for the device side of Unity's Java bridge: every call is logged. The native proxies'
// answers go back, as theirs do, by SendMessage to the object named in the call: payments answer
// unpaid ("<sku>,Error") and a dialog its first button ("dialog,0"). getUdid answers an id made
// once a run.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly string s_Udid = Guid.NewGuid().ToString("N");
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Debug.Log("Java: new " + className + "(" + string.Join(", ", args) + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Java: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
            string callbackObject = args.Length > 0 ? args[args.Length - 1] as string : null;
            if (methodName == "requestPayment" || methodName == "showPayment")
                Answer(callbackObject, "HEGspKitProxyPaymentCallback", args[0] + ",Error");
            else if (methodName == "showDialog")
                Answer(callbackObject, "HEPlatformProxyCallback", "dialog,0");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("Java: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
            return methodName == "getUdid" ? (T)(object)s_Udid : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
        }

        public override string ToString() { return m_ClassName; }

        static void Answer(string objectName, string method, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(method, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

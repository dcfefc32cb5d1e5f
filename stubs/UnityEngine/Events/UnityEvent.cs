// Stand-in for the Unity engine, written for this project: UnityEvent. Listeners added in code are
// runtime listeners (not copied by Instantiate, as in Unity); the calls wired "in the editor" are
// persistent calls, made here with Engine.AddPersistentListener, and they are serialized: a clone's
// event calls the clone's objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    internal class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
        // A fixed argument given with the call: 0 none, 1 bool, 2 int, 3 float, 4 string, 5 object.
        [SerializeField] internal int m_ArgumentKind;
        [SerializeField] internal bool m_BoolArgument;
        [SerializeField] internal int m_IntArgument;
        [SerializeField] internal float m_FloatArgument;
        [SerializeField] internal string m_StringArgument;
        [SerializeField] internal Object m_ObjectArgument;

        internal object Argument
        {
            get
            {
                switch (m_ArgumentKind)
                {
                    case 1: return m_BoolArgument;
                    case 2: return m_IntArgument;
                    case 3: return m_FloatArgument;
                    case 4: return m_StringArgument;
                    default: return m_ObjectArgument;
                }
            }
        }

        // The method is looked up on each call, by name, as Unity resolves it at run time.
        internal void Invoke(Type eventArgument, object value)
        {
            if (m_Target == null)
            {
                return;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo method in m_Target.GetType().GetMethods(flags))
            {
                if (method.Name != m_MethodName)
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (m_ArgumentKind != 0)
                {
                    object argument = Argument;
                    if (parameters.Length == 1 && (argument == null || parameters[0].ParameterType.IsInstanceOfType(argument)))
                    {
                        method.Invoke(m_Target, new[] { argument });
                        return;
                    }
                }
                else if (eventArgument != null && parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(eventArgument))
                {
                    method.Invoke(m_Target, new[] { value });
                    return;
                }
                else if (parameters.Length == 0)
                {
                    method.Invoke(m_Target, null);
                    return;
                }
            }
            Debug.LogError("Persistent call: no method " + m_MethodName + " fits on " + m_Target.GetType().Name);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName, object argument)
        {
            var call = new PersistentCall { m_Target = target, m_MethodName = methodName };
            if (argument is bool) { call.m_ArgumentKind = 1; call.m_BoolArgument = (bool)argument; }
            else if (argument is int) { call.m_ArgumentKind = 2; call.m_IntArgument = (int)argument; }
            else if (argument is float) { call.m_ArgumentKind = 3; call.m_FloatArgument = (float)argument; }
            else if (argument is string) { call.m_ArgumentKind = 4; call.m_StringArgument = (string)argument; }
            else if (argument is Object) { call.m_ArgumentKind = 5; call.m_ObjectArgument = (Object)argument; }
            else if (argument != null) { throw new ArgumentException("A persistent call takes a bool, int, float, string or Object argument"); }
            m_PersistentCalls.Add(call);
        }

        // Persistent calls first, then the runtime listeners, as in Unity; exceptions go to the
        // caller of Invoke.
        protected void InvokePersistent(Type eventArgument, object value)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                try
                {
                    call.Invoke(eventArgument, value);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        public abstract void RemoveAllListeners();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public override void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(typeof(T0), arg0);
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Behaviour and MonoBehaviour imitate Unity's enabling, coroutine and Invoke calls by handing
    /// them to EngineHost. Coroutines and pending invokes are registered there with this object as
    /// owner. Changing enabled on an awoken object whose GameObject is active sends OnEnable or
    /// OnDisable through EngineHost.Call.
    /// </summary>
    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag)
                {
                    return;
                }
                enabledFlag = value;
                if (awoken && go.activeInHierarchy)
                {
                    EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartRoutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)EngineHost.Call(this, methodName, value));
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopRoutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = EngineHost.now + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = EngineHost.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineHost.invokes.Exists(p => p.owner == this && p.method == methodName);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal bool done;
        internal object wait;
        internal int frame;
        internal double wake;
    }
}

namespace FenbeNia
{
    using UnityEngine;

    /// <summary>
    /// Normal Class 객체중 유일성을 보장하며 전역 접근이 가능한 싱글톤을 생성해야할 경우 
    /// 상속하여 생성.
    /// </summary>
    /// <typeparam name="T">Singleton Class Type</typeparam>
    [System.Serializable]
    public class PrinoToSingleton<T> where T : class, new()
	{
        /// <summary>
        /// Created when the type is first touched, so every T gets an instance even if SetInstance
        /// later replaces it.
        /// </summary>
        static T instance = new T();
        public static T Instance { get { return instance; } }

        /// <summary>
        /// Replaces the shared instance for all later callers; the old object is not notified.
        /// </summary>
        public static void SetInstance(T newInstance) { PrinoToSingleton<T>.instance = newInstance; }

        public PrinoToSingleton()
        {
            // Logs from each constructor, including the one run by the static initializer.
            Debug.Log(this.GetType() + "(Class) instance created.");
        }
    }

    public class PrinoToSingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // Cached after the first successful lookup; while no object exists, each access
                // searches the scene again and logs an error.
                if(instance == null)
                {
                    instance = FindObjectOfType(typeof(T)) as T;
                    if (instance != null)
                    {
                        Debug.Log("[ PrinoTo F/W Log ] " + typeof(T) + "(Component) instance found.");
                    }
                    else
                    {
                        Debug.LogError("[ PrinoTo F/W Log ] " + typeof(T) + "(Component) instance not found.");
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            // Reading Instance first fills the cache, so the first Awake keeps its object and
            // later copies destroy theirs.
            if (Instance != null && instance != this)
            {
                Debug.LogWarning("[ PrinoTo F/W Log ] " + this.name + "(" + this.GetInstanceID() + ") Destroyed by " + typeof(T));
                // Destroys the whole GameObject, not just this component, so other components on a
                // duplicate go too.
                DestroyImmediate(this.gameObject);
            }
        }
    }

    /// <summary>
    /// GameObject 상속 객체중 유일성을 보장하며 전역 접근이 가능한 싱글톤을 생성해야할 경우
    /// 상속하여 생성.
    ///
    /// 만약 해당 Singleton을 Scene에 Instance 가하지 않았다면 이를 자동으로 생성하고 적용한다. (해당 오브젝트는 Scene이 Reload 되면 Destroy.)
    /// </summary>
    /// <typeparam name="T">Singleton GameObject Type</typeparam>
    public class PrinoToSingletonNewGameObject<T> : PrinoToSingletonGameObject<T> where T : PrinoToSingletonGameObject<T>
    {
        private static T instance;
        /// <summary>
        /// Hides the base Instance with its own cache, so a missing object is created here instead
        /// of logged as an error.
        /// </summary>
        public static new T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(T)) as T;
                    if (instance != null)
                    {
                        UnityEngine.Debug.Log("[ PrinoTo F/W Log ] " + instance.name + "(GameObject) instance found.");
                    }
                    else
                    {
                        // The created object is named after T and is not marked to survive scene
                        // loads.
                        instance = new GameObject((typeof(T)).Name).AddComponent<T>();
                        UnityEngine.Debug.Log("[ PrinoTo F/W Log ] " + instance.name + "(GameObject) instance created & Added.");
                    }
                }
                return instance;
            }
        }


    }

}

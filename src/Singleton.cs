/*
 * Lazy singleton for MonoBehaviours. Instance returns the cached component if there is one,
 * otherwise any existing component of type T in the scene. Failing both, it adds one to an object
 * named after the type, creating that object if needed. The cache is static per T and cleared on
 * quit.
 */
using System.Runtime.CompilerServices;
using System;
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		// Synchronized makes concurrent calls to this getter run one at a time.
		[MethodImpl(MethodImplOptions.Synchronized)]
		get
		{
			if (Singleton<T>._instance == null)
			{
				Singleton<T>._instance = (UnityEngine.Object.FindObjectOfType(typeof(T)) as T);
				if (Singleton<T>._instance == null)
				{
					string typeName = typeof(T).ToString();
					GameObject go = GameObject.Find(typeName);
					if (go == null)
					{
						go = new GameObject();
						go.name = typeName;
					}
					Singleton<T>._instance = go.AddComponent<T>();
				}
			}
			return Singleton<T>._instance;
		}
	}

	public virtual void OnApplicationQuit()
	{
		Singleton<T>._instance = null;
	}

	protected void SetParent(string parentGOName)
	{
		// A null name leaves the transform's parent unchanged; otherwise the named object is found
		// or created and becomes the parent.
		if (parentGOName != null)
		{
			GameObject parentGO = GameObject.Find(parentGOName);
			if (parentGO == null)
			{
				parentGO = new GameObject();
				parentGO.name = parentGOName;
			}
			base.transform.parent = parentGO.transform;
		}
	}

	private static T _instance;
}

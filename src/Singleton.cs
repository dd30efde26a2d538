using UnityEngine;


/// <summary>
/// Be aware this will not prevent a non singleton constructor
///   such as `T myT = new T();`
/// To prevent that, add `protected T () {}` to your singleton class.
/// 
/// As a note, this is made as MonoBehaviour because we need Coroutines.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Each closed type T gets its own instance, lock and quitting flag.
	/// </summary>
	private static T _instance;
	
	private static object _lock = new object();
	
	private static bool applicationIsQuitting = false;
	
	public static T Instance
    {
		
		get
        {
			// Once any T instance is destroyed, Instance returns null from then on instead of
			// building a replacement.
			if (applicationIsQuitting) { return null; }
	 
			lock(_lock)
 			{
				if (_instance == null)
 				{
					_instance = (T) FindObjectOfType(typeof(T));
	 
	                if (FindObjectsOfType(typeof(T)).Length > 1) { return _instance; }

					// Problem during the creation, but that does not mean that this doesn't exist in the scene
					if(_instance == null)
					{
		  				GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
 						singleton.name = "(singleton) "+ typeof(T).ToString();
	 
		  				// Only the object created here is kept across scene loads; an instance
		  				// found in the scene is not.
		  				DontDestroyOnLoad(singleton);
					}
				}
	 
 				return _instance;
 			}
		}
	}


    public void OnDestroy()
    {
        applicationIsQuitting = true;
    }
}

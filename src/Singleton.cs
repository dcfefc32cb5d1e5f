/*
 * Finds and caches the scene's T on first Inst access; if there is none, it logs, returns null and
 * searches again next time.
 */
using UnityEngine;

public class Singleton<T>: MonoBehaviour where T: MonoBehaviour {
	protected static T instance;
	public static T Inst{
		get{
			if (instance == null) {
				instance =  (T) FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.Log ("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
			}
			return instance;
		}
	}
}

/*
 * Gives each T one lazily made instance: a read that finds none adds T to a new GameObject named
 * after T.
 */
using UnityEngine;

public class SinglentonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }
}

using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Like Singleton, kept across scene loads; a later one destroys itself.
    /// </summary>
    public class SingletonDontDestroy<T> : Singleton<T> where T : MonoBehaviour
    {
        protected virtual void Awake()
        {
            if (Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }
    }
}

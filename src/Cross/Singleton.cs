using UnityEngine;

namespace Cross
{
    /// <summary>
    /// Instance is the scene's component of type T, null when there is none.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = (T)FindObjectOfType(typeof(T));
                return instance;
            }
        }
    }
}

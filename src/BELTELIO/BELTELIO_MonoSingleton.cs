/*
 * Gives each component type one instance. Instance returns the cached one, else finds one even if
 * inactive, else creates a GameObject named after the type unless the application is quitting.
 * Awake claims the slot or destroys the duplicate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BELTELIO
{
    /// <summary>
    /// Mono单例/ 场景中已有则用它，没有则新建；切换场景不销毁，重复的自行销毁/
    /// </summary>
    public class BELTELIO_MonoSingleton<T> : MonoBehaviour where T : BELTELIO_MonoSingleton<T>
    {
        private static T _mInstance;
        private static bool _mIs退出中;

        static BELTELIO_MonoSingleton()
        {
            // 退出时(OnDisable/OnDestroy里调用)不再新建；重新载入场景后恢复
            Application.quitting += () => _mIs退出中 = true;
            SceneManager.sceneLoaded += (scene, mode) => _mIs退出中 = false;
        }

        public static T Instance
        {
            get
            {
                if (_mInstance == null)
                {
                    _mInstance = FindObjectOfType<T>(true);
                    if (_mInstance == null && !_mIs退出中)
                        _mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _mInstance;
            }
        }
        public static T _I => Instance;

        protected virtual void Awake()
        {
            if (_mInstance == null) _mInstance = this as T;
            else if (_mInstance != this)
            {
                Destroy(gameObject);
                return;
            }
            // DontDestroyOnLoad works only on root objects, so an instance under a parent stays
            // with its scene.
            if (transform.parent == null) DontDestroyOnLoad(gameObject);
        }
    }
}

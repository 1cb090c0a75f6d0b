/*
 * Persistent singleton that holds scene references to a camera transform and an avatar object for
 * other scripts to reach through Instance. Awake keeps the first copy and destroys later ones.
 */
using UnityEngine;

namespace LorreNix.SpineVR
{
    public class VarsHub : MonoBehaviour
    {
        private static VarsHub instance;

        [SerializeField] Transform camera;
        [SerializeField] GameObject avatar;

        private void Awake()
        {
            if (Instance == null || Instance == this)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }

        void OnDestroy()
        {
            // Clears the static only when this object is the registered one, so a destroyed
            // duplicate cannot null the surviving instance.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public static VarsHub Instance { get => instance; set => instance = value; }
        public Transform Camera { get => camera; set => camera = value; }
        public GameObject Avatar { get => avatar; set => avatar = value; }
    }
}

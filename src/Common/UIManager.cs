using UnityEngine;

namespace Common
{
    public class UIManager
    {
        /// <summary>
        /// Destroys the scene's object, or only deactivates it.
        /// </summary>
        public void CloseScene(UIScene scene, bool destroy)
        {
            if (destroy)
            {
                Object.Destroy(scene.gameObject);
            }
            else
            {
                scene.gameObject.SetActive(false);
            }
        }
    }
}

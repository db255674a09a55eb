/*
 * Loads a scene in Single mode through a singleton's coroutine, stopping any earlier loading
 * coroutine first; SceneName holds the "Login" and "Main" names as static strings.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SolleVel
{
    public struct SceneName
    {
        public static string LOGIN = "Login";
        public static string MAIN = "Main";
    }

    public class SceneLoader : SingletonMono<SceneLoader>
    {

        private Coroutine loadCor;

        public void Load(string sceneName)
        {
            if(loadCor != null)
            {
                StopCoroutine(loadCor);
            }
            loadCor = StartCoroutine(LoadIE(sceneName));
        }

        private IEnumerator LoadIE(string sceneName)
        {
            var async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
            while (!async.isDone)
            {
                // Yields once per frame until the async operation reports done.
                yield return 1;
            }
        }
    }
}

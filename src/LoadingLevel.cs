/*
 * Waits one second, then asynchronously loads the scene named by the "Scene" PlayerPrefs key,
 * either game or menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingLevel : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine(StartLoad());
        // The coroutine is already paused on its one-second wait here, so StartLoad reads this
        // value.
        if (Application.loadedLevelName == "intro")
        {
            PlayerPrefs.SetString("Scene", "menu");
        }
    }
   
   

    IEnumerator StartLoad()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetString("Scene") == "game")
        {
            SceneManager.LoadSceneAsync("game");
        }
        if (PlayerPrefs.GetString("Scene") == "menu")
        {
            SceneManager.LoadSceneAsync("menu");
        }
    }
}

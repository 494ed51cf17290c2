/*
 * Starts an asynchronous load of the MainMenu scene and, each frame until the load reports done,
 * copies its progress into the loading bar's fill amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeLoading : MonoBehaviour
{
    public Image loadingBar;
    AsyncOperation async;
    void Start()
    {
        StartCoroutine(LoadLevelWithBar());
    }
    IEnumerator LoadLevelWithBar()
    {
        async = Application.LoadLevelAsync("MainMenu");
        while (!async.isDone)
        {
            // Progress and fillAmount share a 0 to 1 scale, so no conversion is needed.
            loadingBar.fillAmount = async.progress;
            Debug.LogError(async.progress);
            yield return null;
        }
    }



}

/*
 * Waits three seconds of scaled game time after Start, then loads the MainMenu scene by name,
 * replacing the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(MenuLoadWait());
    }
    IEnumerator MenuLoadWait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("MainMenu");
    }
}

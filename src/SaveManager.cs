/*
 * Stores the tagged Player's world position in three PlayerPrefs floats, and Load moves that
 * player back to it.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    // Found at each Save and Load: the store may swap the player that plays.
    private GameObject player;

    public void Save()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        PlayerPrefs.SetFloat("PlayerX", player.transform.position.x);
        PlayerPrefs.SetFloat("PlayerY", player.transform.position.y);
        PlayerPrefs.SetFloat("PlayerZ", player.transform.position.z);
    }

    /// <summary>
    /// With nothing saved, GetFloat returns 0 for each key, so the player is moved to the origin.
    /// </summary>
    public void Load()
    {
        float x = PlayerPrefs.GetFloat("PlayerX");
        float y = PlayerPrefs.GetFloat("PlayerY");
        float z = PlayerPrefs.GetFloat("PlayerZ");
        player = GameObject.FindGameObjectWithTag("Player");

        player.transform.position = new Vector3(x, y, z);
    }
}

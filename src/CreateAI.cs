using UnityEngine;

/// <summary>
/// Creates the car of the level 2 mission.
/// </summary>
public class CreateAI : MonoBehaviour
{
    public GameObject Level2Car;
    public Transform Level2CarSpawnPoint;
    public bool lvl2CarCreated;

    /// <summary>
    /// Makes the car once. Hudscript clears lvl2CarCreated when the level fails, so the next attempt
    /// makes it again.
    /// </summary>
    public void CreateLevel2Vehicle()
    {
        if (!lvl2CarCreated)
        {
            Instantiate(Level2Car, Level2CarSpawnPoint.position, Level2CarSpawnPoint.rotation);
            lvl2CarCreated = true;
        }
    }
}

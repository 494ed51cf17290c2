using UnityEngine;

/// <summary>
/// Holds the objects of each mission, set in the inspector. Level 2 has its car in CreateAI.
/// </summary>
public class MissionManager : MonoBehaviour
{
    [System.Serializable]
    public class BombMission
    {
        public GameObject Bomb;
        public GameObject TimerText;
        public GameObject ExplosionCamera;
        public GameObject Explosion;
    }

    [System.Serializable]
    public class GangsterMission
    {
        public GameObject Gangsters;
    }

    public BombMission lvl1;
    public GangsterMission lvl3;
    public GangsterMission lvl4;
    public GangsterMission lvl5;
}

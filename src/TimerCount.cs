/*
 * Counts down from totalTime once a second each time the object is enabled, and shows what is left
 * as minutes and seconds. The clock ticks under ten seconds. At zero the object hides itself,
 * hides the bomb's minimap item, plays the explosion and shows level failed. Instance finds the
 * first TimerCount in the scene when it is first asked for.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimerCount : MonoBehaviour
{
    public Text timerText;

    public float totalTime = 100;

    public float remTime;

    private MissionManager m_manager;

    private static TimerCount _instance;

    public static TimerCount Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<TimerCount>();
            return _instance;
        }
    }

    void Start()
    {
        m_manager = FindObjectOfType<MissionManager>();
    }

    void OnEnable()
    {
        StartCoroutine(timer());
    }

    public IEnumerator timer()
    {
        remTime = totalTime;
        while (remTime > 0)
        {
            yield return new WaitForSeconds(1);
            remTime--;
            UpdateTimerBar(remTime);
            // The ticking plays for the last nine seconds, 9 down to 1, and is stopped at zero.
            if (remTime < 10 && remTime > 0)
            {
                SoundManager.Instance.ClockTickingSound.Play();
            }
            else
            {
                SoundManager.Instance.ClockTickingSound.Stop();
            }
        }

        yield return new WaitForSeconds(2);
        // Hiding the object stops this coroutine only at its next yield. None follows, so the
        // blast below still runs.
        this.gameObject.SetActive(false);
        m_manager.lvl1.Bomb.GetComponent<bl_MiniMapItem>().HideItem();
        BlastOff();
    }

    public void UpdateTimerBar(float time)
    {
        // For example, 75 seconds gives 1 and 15, shown as "01:15".
        float min = Mathf.Floor(time / 60);
        string minText = min.ToString("00");
        float sec = Mathf.Floor(time % 60);
        string secText = sec.ToString("00");
        print(string.Format("{0}:{1}", minText, secText));
        timerText.text = string.Format("{0}:{1}", minText, secText);
    }

    void BlastOff()
    {
        Debug.LogError("Blast Off");
        SoundManager.Instance.Explosion.Play();
        m_manager.lvl1.ExplosionCamera.SetActive(true);
        m_manager.lvl1.Explosion.SetActive(true);
        Hudscript.Instance.DisplayLevelFailed();
    }
}

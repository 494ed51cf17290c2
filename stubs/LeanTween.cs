// Stand-in for the LeanTween package, written from the game's one call: moveLocalY moves an object's
// local y to a value over that many scaled seconds.
using UnityEngine;

public static class LeanTween
{
    public static void moveLocalY(GameObject gameObject, float to, float time)
    {
        LeanTweenMoveY move = gameObject.AddComponent<LeanTweenMoveY>();
        move.to = to;
        move.time = time;
    }
}

public class LeanTweenMoveY : MonoBehaviour
{
    internal float to, time;
    private float from, elapsed;

    void Start()
    {
        from = transform.localPosition.y;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = Mathf.Min(1f, elapsed / time);
        Vector3 p = transform.localPosition;
        p.y = from + (to - from) * k;
        transform.localPosition = p;
        if (k >= 1f)
            Destroy(this);
    }
}

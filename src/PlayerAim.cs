using UnityEngine;

public class PlayerAim : MonoBehaviour
{
    private static PlayerAim _instance;
    public static PlayerAim Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<PlayerAim>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// A positive amount lowers the x angle, which in Unity pitches the aim upward.
    /// </summary>
    public void SetRotation(float amount)
    {
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x - amount, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
    }

    public float GetAngle()
    {
        return CheckAngle(this.transform.eulerAngles.x);
    }

    // This function shifts Euler angles into a range that makes the angles easier to
    // do maths with.
    public float CheckAngle(float value)
    {
        // Result lies in (-180, 180]: 350 gives -10, 90 stays 90, 0 stays 0 and 180 stays 180.
        float angle = value - 180;
        if (angle > 0)
            // 270 becomes -90
            return angle - 180;
        else
            return angle + 180;
    }
}

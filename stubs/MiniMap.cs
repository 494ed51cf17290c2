// Stand-in for the UGUI MiniMap package, written from the game's calls: bl_MiniMapItem is an object's
// icon on the minimap (an object of its own, so the trace shows it), bl_MiniMap the minimap itself.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    private GameObject icon;

    private GameObject Icon
    {
        get
        {
            if (icon == null)
                icon = new GameObject(gameObject.name + "Icon");
            return icon;
        }
    }

    void Start()
    {
        ShowItem();
    }

    public void ShowItem()
    {
        Icon.SetActive(true);
    }

    public void HideItem()
    {
        Icon.SetActive(false);
    }

    /// <summary>Removes the icon; the game always asks for it at once.</summary>
    public void DestroyItem(bool immediate)
    {
        if (icon != null)
            Destroy(icon);
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public Transform Target { get; private set; }

    /// <summary>Points the minimap at the active object tagged "Player".</summary>
    public void UpdateTarget()
    {
        Target = GameObject.FindGameObjectWithTag("Player").transform;
    }
}

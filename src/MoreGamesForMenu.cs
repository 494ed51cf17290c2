using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Promo icon that cycles through game slots 1 to 6 held in PlayerPrefs. It changes its picture
/// every changeIconTimer seconds and opens the matching link when tapped.
/// </summary>
public class MoreGamesForMenu : MonoBehaviour
{
    private float timer = 0f;
    private float changeIconTimer = 15f;

    private Image render;
    private bool same = false;
    private WWW www;
    private Sprite downloaded;
    private static int currentIcon = 0; //Can make this static so that it will increment if put in the same scene(while don't destroy onload)
    private System.Collections.Generic.Dictionary<string, string> ratingDictionary = new System.Collections.Generic.Dictionary<string, string>();

    void Awake()
    {
        // Only the exact string "YES" with RemoveAds at 0 keeps the icon. Any other stored value
        // hides it.
        if (PlayerPrefs.GetString("CanshowCustomPopup") != "YES" || PlayerPrefs.GetInt("RemoveAds") != 0)
            gameObject.SetActive(false);
    }

    void OnEnable()
    {
        render = GetComponent<Image>();
        // Each enable moves on to the next slot, so reopening the menu shows a different game.
        ChangeIcon();
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= changeIconTimer)
        {
            timer = 0f;
            ChangeIcon();
        }
    }

    public void Drag()
    {
        transform.position = Utility.touchPosition();
    }

    public void Cross()
    {
        gameObject.SetActive(false);
    }

    private void ChangeIcon()
    {
        same = false;

        // Starting from 0, the first call gives 1, and after 6 it wraps back to 1, so slot 0 is
        // never used.
        if (currentIcon < 6)
        {
            currentIcon++;
        }
        else
        {
            currentIcon = 1;
        }

        // When a slot links to this app itself, slot 7 is shown instead, so the game never
        // promotes itself.
        if (PlayerPrefs.GetString("Game" + currentIcon + "Url") == AdsIds.appId)
        {
            same = true;
            Debug.Log("Caught Same");
        }

        if (!same)
        {
            StartCoroutine(downloadImg(PlayerPrefs.GetString("Image" + currentIcon + "Url")));
        }
        else
        {
            Debug.Log("Get Image 7");
            StartCoroutine(downloadImg(PlayerPrefs.GetString("Image7Url")));
        }
    }

    public void ImageClicked()
    {
        Debug.Log("Image Clicked");
        // This checks the same flag ChangeIcon set, so the link opened matches the slot it picked.
        // After a failed download, the image on screen is still the previous slot's.
        if (!same)
        {
            Application.OpenURL(PlayerPrefs.GetString("Game" + currentIcon + "Url"));
        }
        else
        {
            Application.OpenURL(PlayerPrefs.GetString("Game7Url"));
        }
    }

    public void BeginDrag()
    {
        Debug.Log("Drag Down");
        // The button is off while dragging, so releasing a drag is not taken as a click.
        GetComponent<Button>().enabled = false;
    }

    public void EndDrag()
    {
        Debug.Log("Drag Up");
        GetComponent<Button>().enabled = true;
    }

    IEnumerator downloadImg(string url)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);

        yield return www;
        // A failed download, or an empty slot URL, keeps the icon that is shown.
        if (!string.IsNullOrEmpty(www.error))
        {
            Destroy(texture);
            www.Dispose();
            yield break;
        }
        www.LoadImageIntoTexture(texture);
        www.Dispose();
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // overrideSprite changes what is drawn without replacing the Image's assigned sprite.
        render.overrideSprite = image;
        // The picture it replaces is freed, so icon changes don't pile up textures.
        if (downloaded != null)
        {
            Destroy(downloaded.texture);
            Destroy(downloaded);
        }
        downloaded = image;
    }

    
}

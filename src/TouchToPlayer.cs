/*
 * Runs a character picker. A tap that raycasts onto a collider tagged Player plays that
 * character's "Action" animation and shows its trails. It also sends the previously picked
 * character back, and a second later it sets the shop buttons for the tapped character's
 * PlayerNumber. DisableClicks untags every character for 2 seconds so that taps in between find no
 * Player tag. waitForPreviousPlayerSwap records the new pick once that time has passed.
 * PlayerCharacter1 starts as the picked character.
 */
using System.Collections;
using UnityEngine;

public class TouchToPlayer : MonoBehaviour
{
    public float distance = 50f;
    public GameObject PlayerCharacter1;
    private GameObject PreviousPlayerSelected;
    private PlayerSelection playerSelect;
    /// <summary>
    /// Filled once in Start, so only characters tagged Player at that moment are untagged and
    /// retagged by the click lock.
    /// </summary>
    private GameObject[] players;

    private void Start()
    {
        PreviousPlayerSelected = PlayerCharacter1;
        playerSelect = FindObjectOfType<PlayerSelection>();
        players = GameObject.FindGameObjectsWithTag("Player");
        // The default character shows its trails for the first 2 seconds, and firstTimeWait turns
        // them off.
        PlayerCharacter1.GetComponent<OriginalPosition>().Trail1.SetActive(true);
        PlayerCharacter1.GetComponent<OriginalPosition>().Trail2.SetActive(true);
        StartCoroutine(firstTimeWait());
    }

    private IEnumerator firstTimeWait()
    {
        yield return new WaitForSeconds(2f);
        PlayerCharacter1.GetComponent<OriginalPosition>().Trail1.SetActive(false);
        PlayerCharacter1.GetComponent<OriginalPosition>().Trail2.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The ray reaches only distance units from the main camera, 50 by default, so
            // characters farther away can't be picked.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, distance))
            {
                if (hit.collider.CompareTag("Player"))
                {
                    // The lock starts before anything else, so later taps in the next 2 seconds
                    // fail the tag check and can't start another swap while one is pending.
                    DisableClicks();
                    if (PreviousPlayerSelected != null)
                    {
                        ResetAnimationOfPreviousPlayer(hit.collider.tag, hit.collider.gameObject);
                        // The default character's collider comes back at once, instead of waiting
                        // the 2 seconds in waitForPreviousPlayerSwap.
                        if (PreviousPlayerSelected == PlayerCharacter1)
                        {
                            PlayerCharacter1.GetComponent<BoxCollider>().enabled = true;
                        }
                    }
                    hit.collider.gameObject.GetComponent<OriginalPosition>().Trail1.SetActive(true);
                    hit.collider.gameObject.GetComponent<OriginalPosition>().Trail2.SetActive(true);
                    // The tapped character can't be tapped again until it becomes the previous
                    // selection and waitForPreviousPlayerSwap turns its collider back on.
                    hit.collider.enabled = false;
                    hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Action");
                    // The buttons change a second after the tap. The trails go off 2 seconds after
                    // that, 3 seconds after the tap in all.
                    StartCoroutine(waitForPlayerButtons(hit.collider.gameObject));
                }
            }
        }
    }

    private void DisableClicks()
    {
        // Untagged is a built-in Unity tag, so the characters keep their colliders but fail the
        // CompareTag check in Update.
        foreach (GameObject character in players)
        {
            character.tag = "Untagged";
        }
        StartCoroutine(EnableClicks());
    }

    private IEnumerator EnableClicks()
    {
        yield return new WaitForSeconds(2f);
        foreach (GameObject character in players)
        {
            character.tag = "Player";
        }
    }

    private void ResetAnimationOfPreviousPlayer(string Tag, GameObject player)
    {
        // PreviousPlayerSelected is replaced only when waitForPreviousPlayerSwap finishes 2 seconds
        // later. Until then it still refers to the old character.
        PreviousPlayerSelected.GetComponent<Animator>().SetTrigger("Back");
        StartCoroutine(waitForPreviousPlayerSwap(player));
        Debug.LogError("Ho gya reset");
    }

    private IEnumerator waitForPlayerButtons(GameObject player)
    {
        yield return new WaitForSeconds(1f);
        // The character's PlayerNumber picks the branch. Each of 3, 1 and 2 hides the other two
        // characters' buy and select buttons. A value outside these leaves every button as it was.
        playerSelect.count = player.GetComponent<OriginalPosition>().PlayerNumber;
        if (playerSelect.count == 3)                                                          //franklin
        {
            playerSelect.MichealBuyBtn.SetActive(false);
            playerSelect.TrevorBuyBtn.SetActive(false);
            playerSelect.SelectMichealBtn.SetActive(false);
            playerSelect.SelectTrevorBtn.SetActive(false);
            // Only a purchase status of 1 counts as owned: the select button and purchased text
            // show and the price is hidden. Any other status shows the buy button with the price
            // text.
            if (GameData.GetFranklinPurchaseStatus() == 1)
            {
                playerSelect.FranklinBuyBtn.SetActive(false);
                playerSelect.SelectFranklinBtn.SetActive(true);
                playerSelect.CharacterPriceBG.SetActive(false);
                playerSelect.PurchasedText.SetActive(true);
            }
            else
            {
                playerSelect.SelectFranklinBtn.SetActive(false);
                playerSelect.CharacterPriceBG.SetActive(true);
                playerSelect.FranklinBuyBtn.SetActive(true);
                playerSelect.CharacterPrice.text = "$5000";
                playerSelect.PurchasedText.SetActive(false);
            }
        }
        if (playerSelect.count == 1)                                                          //michael
        {
            playerSelect.TrevorBuyBtn.SetActive(false);
            playerSelect.FranklinBuyBtn.SetActive(false);
            playerSelect.SelectTrevorBtn.SetActive(false);
            playerSelect.SelectFranklinBtn.SetActive(false);
            if (GameData.GetMichealPurchaseStatus() == 1)
            {
                playerSelect.MichealBuyBtn.SetActive(false);
                playerSelect.SelectMichealBtn.SetActive(true);
                playerSelect.CharacterPriceBG.SetActive(false);
                playerSelect.PurchasedText.SetActive(true);
            }
            else
            {
                playerSelect.SelectMichealBtn.SetActive(false);
                playerSelect.CharacterPriceBG.SetActive(true);
                playerSelect.MichealBuyBtn.SetActive(true);
                // This price text still comes with the buy button, since only status 1 counts as
                // owned.
                playerSelect.CharacterPrice.text = "$0";
                playerSelect.PurchasedText.SetActive(false);
            }
        }
        if (playerSelect.count == 2)                                        //trevor
        {
            playerSelect.MichealBuyBtn.SetActive(false);
            playerSelect.FranklinBuyBtn.SetActive(false);
            playerSelect.SelectMichealBtn.SetActive(false);
            playerSelect.SelectFranklinBtn.SetActive(false);
            if (GameData.GetTrevorPurchaseStatus() == 1)
            {
                playerSelect.TrevorBuyBtn.SetActive(false);
                playerSelect.SelectTrevorBtn.SetActive(true);
                playerSelect.CharacterPriceBG.SetActive(false);
                playerSelect.PurchasedText.SetActive(true);
            }
            else
            {
                playerSelect.TrevorBuyBtn.SetActive(true);
                playerSelect.CharacterPrice.text = "$2500";
                playerSelect.PurchasedText.SetActive(false);
                playerSelect.CharacterPriceBG.SetActive(true);
                playerSelect.SelectTrevorBtn.SetActive(false);
            }
        }
        yield return new WaitForSeconds(2f);
        player.GetComponent<OriginalPosition>().Trail1.SetActive(false);
        player.GetComponent<OriginalPosition>().Trail2.SetActive(false);
    }

    /// <summary>
    /// Runs 2 seconds after a tap. It turns the collider of the previously picked character back on
    /// so it can be tapped again, then makes the newly tapped character the previous pick.
    /// </summary>
    private IEnumerator waitForPreviousPlayerSwap(GameObject player)
    {
        yield return new WaitForSeconds(2f);
        PreviousPlayerSelected.GetComponent<BoxCollider>().enabled = true;
        PreviousPlayerSelected = player;
    }
}

/*
 * Unlocks items three ways. At load, each item whose PlayerPrefs key, its object name plus
 * "ItemUnlocked", holds 1 is shown as unlocked. A level passes the array indexes of the items it
 * gives, and the dialogue sells one for coins. popInDialogueOfUnlockItem stores the price and
 * opens the dialogue, and clickOnBuy either charges the price through the GameManager and unlocks
 * selectedItemName's item or plays the wrong-move sound; either way the dialogue closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unlocks the kitchen's locked items: those bought before, those a level hands out, and those
/// bought with coins through the unlock dialogue.
/// </summary>
public class UnlockingItemManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Scripts")]
    public UnlokingItem[] unlockingItems;

    [Header("GameObjects")]
    public GameObject unlockDialogue;
    public GameObject selectedItemName;

    [Header("UI Stuff")]
    public Text priceText;

    [Header("Other Variables")]
    public int selectedItemPrice;

    public void unlockItemsWhichAreUnlocked()
    {
        for (int i = 0; i < unlockingItems.Length; i++)
        {
            if (PlayerPrefs.GetInt(unlockingItems[i].transform.name + "ItemUnlocked", 0) == 1)
            {
                unlockingItems[i].itemHasBeenUnlocked();
            }
        }
    }

    public void thingAvailableOfLevel(int[] indexes)
    {
        for (int i = 0; i < indexes.Length; i++)
        {
            // Each entry is an index into unlockingItems, so a level giving items 0 and 2 passes
            // {0, 2}.
            unlockingItems[indexes[i]].unlockItem();
        }
    }

    public void unlockAllThings()
    {
        for (int i = 0; i < unlockingItems.Length; i++)
        {
            unlockingItems[i].itemHasBeenUnlocked();
        }
    }

    public void popInDialogueOfUnlockItem(int price)
    {
        selectedItemPrice = price;
        priceText.text = price.ToString();
        unlockDialogue.SetActive(true);
    }

    public void clickOnBuy()
    {
        // Equal coins are enough: 50 coins buy an item priced 50.
        if (PlayerPrefs.GetInt(GameConstants.totalCoins, 0) >= selectedItemPrice)
        {
            gameManager.subtractCoins(selectedItemPrice);
            selectedItemName.GetComponent<UnlokingItem>().unlockItem();
        }
        else
        {
            SoundManager.instance.wrongMoveSound(1f);
        }
        unlockDialogue.SetActive(false);
    }

    public void clickOnClose()
    {
        SoundManager.instance.buttonSound(1f);
        unlockDialogue.SetActive(false);
    }
}

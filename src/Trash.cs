using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Trash : MonoBehaviour
{
    [HeaderAttribute("Manager")]
    public GameManager gameManager;
    [HeaderAttribute("Positions")]
    public Transform[] positions;  // This array consists on two positions included largePos and smallPos

    [HeaderAttribute("Other Varibales")]

    public bool isTriggerWithOtherObject;

    [HeaderAttribute("UI Stuff")]

    public Sprite[] binImages;
    public Text subtractCoinsText;
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider counts; binImages[0] shows while something overlaps and binImages[1] once
        // it leaves.
        isTriggerWithOtherObject = true;
        GetComponent<Image>().sprite = binImages[0];
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherObject = false;
        GetComponent<Image>().sprite = binImages[1];
    }
    public void checkIfItemOnTrashThenTrashIt(GameObject itemForTrash) // This is used to check that whether there is any required object on trash or not
    {
        if (isTriggerWithOtherObject)
        {
            // Cleared before handling, so one overlap trashes at most one item.
            isTriggerWithOtherObject = false;
            // IF its true then further pass the itemSelected from DragItem to trashing section
            if (itemForTrash.GetComponent<JuiceAndCoffee>())
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<BottlesAndIceCream>())
            {
                doChangesAfterTrashItem(itemForTrash);

            }
            else if (itemForTrash.GetComponent<Cone>())
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else
            {            
                // Anything else dropped here, or a drop with no overlap, resets all three trigger
                // counters to 2.
                setTriggers();
            }
        }
        else
        {
         
                setTriggers();
        }

    }
    private void setTriggers()
    {
      
            gameManager.coffeeAndJuicerTriggerCounter = 2;
            gameManager.bottleAndIcecreamTriggerCounter = 2;
            gameManager.conTriggerCounter = 2;
        
    }
    private void doChangesAfterTrashItem(GameObject itemForTrash)
    {
        if (itemForTrash.GetComponent<JuiceAndCoffee>()) // Check for juice and coffee
        {
            // Juice and coffee hide objectToDrag instead of fading the item's own image.
            itemForTrash.GetComponent<JuiceAndCoffee>().objectToDrag.SetActive(false);
            itemForTrash.GetComponent<JuiceAndCoffee>().isUsed = true;


            StartCoroutine(closeBin()); // This is used to play a throw away animation
        }
        else if (itemForTrash.GetComponent<BottlesAndIceCream>()) //Check for BottlesandIceCream
        {
            itemForTrash.GetComponent<BottlesAndIceCream>().isUsed = true;
            itemForTrash.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // Make color transparent
            StartCoroutine(closeBin()); // This is used to play a throw away animation
        }
        else if (itemForTrash.GetComponent<Cone>()) // Check for Cone
        {
            itemForTrash.GetComponent<Cone>().isUsed = true;
            itemForTrash.GetComponent<Image>().color = new Color(1, 1, 1, 0); // Make color transparent
            // Starts at 1, so the first child stays; Destroy is deferred to the end of the frame,
            // so childCount and indices do not shift during the loop.
            for (int i = 1; i < itemForTrash.transform.childCount; i++)
            {
                Destroy(itemForTrash.transform.GetChild(i).gameObject);

            }
            StartCoroutine(closeBin()); // This is used to play a throw away animation
        }
        

        
    }
    IEnumerator closeBin()
    {
        // Each trashed item costs 10 coins, taken before the animation starts.
        gameManager.subtractCoins(10); // each time item trashed , player lose 10 coins
        subtractCoinsText.gameObject.SetActive(true);
        // Timeline: the text moves to positions[0] over 1 s, the bin sprite resets at 0.3 s, and
        // at 1.0 s the text hides and returns to positions[1].
        LeanTween.move(subtractCoinsText.gameObject, positions[0].position, 1f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Image>().sprite = binImages[1];
        yield return new WaitForSeconds(0.7f);
        subtractCoinsText.gameObject.SetActive(false);
        subtractCoinsText.transform.position = positions[1].position;
    }
}

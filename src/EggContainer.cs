/*
 * Keeps boiled eggs in fixed slots. eggBoiledPlaceInContainer returns the first free index, or 10
 * when none is free. placeEggInContainer claims that slot, reparents the egg to the container and
 * makes it draggable once its move ends. isPoistionFree runs parallel to positionsInContainer.
 */
using UnityEngine;

public class EggContainer : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;
    [Header("Tranforms")]
    public Transform[] positionsInContainer;
    [Header("Other Varibales")]
    public bool[] isPoistionFree;

    public int eggBoiledPlaceInContainer()
    {
        for (int i = 0; i < positionsInContainer.Length; i++)
        {
            if (isPoistionFree[i])
            {
                return i;
            }
        }
        // 10 means no place is free, so it can't also be a real index; this holds while there are
        // at most ten positions.
        return 10;
    }

    public void placeEggInContainer(GameObject egg,int containerPlaceNumber)
    {
        // The slot is claimed before the tween, so the next egg in the boiler's loop gets the next
        // index.
        isPoistionFree[containerPlaceNumber] = false;
        egg.transform.SetParent(transform);
        egg.GetComponent<Egg>().isBoiledEgg = true;
        egg.GetComponent<BoxCollider2D>().enabled = true;
        egg.GetComponent<Egg>().containerPlaceNumber = containerPlaceNumber;
        egg.GetComponent<BakeryItems>().oldParent = gameObject;
        egg.GetComponent<BakeryItems>().stoveOccupied = gameObject;
        egg.GetComponent<BakeryItems>().originalPosition = positionsInContainer[containerPlaceNumber].gameObject;
        LeanTween.move(egg,positionsInContainer[containerPlaceNumber].position,0.3f).setOnComplete(()=> {
            egg.GetComponent<BakeryItems>().isMovalbe = true;
            // The sibling index is set to the slot number, so Egg.placeOnOriginalPosition puts the
            // egg back in the same order.
            egg.GetComponent<BakeryItems>().siblingNumber = containerPlaceNumber;
            egg.transform.SetSiblingIndex(containerPlaceNumber);
            // The drag hint shows once, and only in level 2.
            if (PlayerPrefs.GetInt(GameConstants.level2Tutorial + 3, 0) == 0 && gameManager.levelNumber == 2)
            {
                PlayerPrefs.SetInt(GameConstants.level2Tutorial + 3, 1);
                Tutorial.instance.draggingHand(gameObject, gameManager.tutrialObjects[7]);
            }

        });
    }
}

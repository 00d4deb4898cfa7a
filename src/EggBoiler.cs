/*
 * Boils eggs and moves them into the container. placeEggInBoiler puts each egg in the first free
 * slot and locks it there. A click while eggs are present and the boiler is off hides them, closes
 * the lid and starts BoilingStart. After the cooking time the lid opens, and one second later the
 * eggs move one at a time to free container places given by stoveManager. isPositionsFreeInBoiler
 * runs parallel to positionsinBoiler, and true means the slot is free.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EggBoiler : Stove, IPointerClickHandler
{
    [Header("Transforms")]
    public Transform[] positionsinBoiler;
    public Transform parentForEggs;

    [Header("UI Stuff")]
    public Sprite[] boilerLid;
    public Sprite eggInTray;
    public Image boilerLidImage;

    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;
    public bool[] isPositionsFreeInBoiler;
    public bool isBoilerOn;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }

    /// <summary>
    /// Returns true at the first free slot and false when all are taken; the answer is also stored
    /// in isFree.
    /// </summary>
    public bool isBoilerFree()
    {
        isFree = false;
        for (int i = 0; i < isPositionsFreeInBoiler.Length; i++)
        {
            if (isPositionsFreeInBoiler[i])
            {
                isFree = true;
                return isFree;
            }
        }
        return isFree;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Tutorial.instance.offTutorial();
        // isBoilerOn stops a second click from restarting a boil that is under way.
        if (!isBoilerOn && parentForEggs.childCount > 0)
        {
            // Boiling starts only if at least one slot is taken; the break makes sure it starts
            // once, however many eggs there are.
            for (int i = 0; i < positionsinBoiler.Length; i++)
            {
                if (!isPositionsFreeInBoiler[i])
                {
                    parentForEggs.gameObject.SetActive(false);
                    boilerLidImage.sprite = boilerLid[0];
                    isBoilerOn = true;
                    StartCoroutine(BoilingStart(GameConstants.cookingTimeOfLargeImages));
                    break;
                }
            }
            transform.GetComponent<Animation>().Play();
        }
    }

    public void placeEggInBoiler(GameObject item)
    {
        Tutorial.instance.offTutorial();
        // Marks the first level-2 tutorial step as done.
        PlayerPrefs.SetInt(GameConstants.level2Tutorial + 1, 1);
        SoundManager.instance.itemPlacementSound(1);
        isTriggerWithOtherItem = false;
        // With its collider off, raycasts off and isMovalbe false, an egg cannot be picked up
        // while it sits in the boiler.
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.GetComponent<BakeryItems>().stoveOccupied = gameObject;
        item.transform.SetParent(parentForEggs);
        item.transform.localScale = Vector3.one;
        
        item.GetComponent<Image>().sprite = eggInTray;
        item.GetComponent<Image>().raycastTarget = false;
        item.GetComponent<Image>().SetNativeSize();
        item.GetComponent<BakeryItems>().isMovalbe = false;
        item.GetComponent<BakeryItems>().oldParent = parentForEggs.gameObject;
        // The egg takes the first free slot; if every slot is taken, it stays parented to the
        // boiler but gets no slot and no move.
        for (int i = 0; i < positionsinBoiler.Length; i++)
        {
            if (isPositionsFreeInBoiler[i])
            {
                
                isPositionsFreeInBoiler[i] = false;
                item.GetComponent<BakeryItems>().originalPosition = positionsinBoiler[i].gameObject;
                LeanTween.move(item, positionsinBoiler[i].position,0.3f).setOnComplete(()=> {
                    // Shows the click hint only the first time an egg lands in the boiler.
                    if (PlayerPrefs.GetInt(GameConstants.level2Tutorial + 2, 0) == 0)
                    {
                        PlayerPrefs.SetInt(GameConstants.level2Tutorial + 2, 1);
                        Tutorial.instance.MoveHandOnPositionAndClick(gameObject);
                    }
                });
                break;
            }
        }
    }

    IEnumerator BoilingStart(float wait)
    {
        SoundManager.instance.EggBoilingSound(0.5f);
        yield return new WaitForSeconds(wait);
        transform.GetComponent<Animation>().Stop();
        // Stops the shared sound source, which ends the boiling sound started above.
        SoundManager.instance.soundSource.Stop();
        isBoilerOn = false;
        boilerLidImage.sprite = boilerLid[1];
        parentForEggs.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        placeEggInContainer();
    }

    public void placeEggInContainer()
    {
        StartCoroutine(placeEggsIfPlaceFreeInContainer());
    }

    IEnumerator placeEggsIfPlaceFreeInContainer()
    {
        SoundManager.instance.cookSound(1);
        int containerPlaceNumber = 0;
        // The count is taken once because each moved egg leaves parentForEggs; the loop therefore
        // tries at most the starting number of eggs.
        int childCount = parentForEggs.childCount;
        for(int i = 0;i< childCount;i++)
        {
            containerPlaceNumber = stoveManager.eggBoiledPlaceInContainer();
            // A value of 10 means the container is full, so the egg stays in the boiler. The place
            // freed is the one of the egg that moves, the last child.
            if (containerPlaceNumber != 10)
            {
              
                SoundManager.instance.characterPopSound(0.5f);
                yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
                // The slot is found by looking up the egg's originalPosition in positionsinBoiler,
                // and that slot is marked free again.
                isPositionsFreeInBoiler[System.Array.IndexOf(positionsinBoiler, parentForEggs.GetChild(parentForEggs.childCount - 1).GetComponent<BakeryItems>().originalPosition.transform)] = true;
                parentForEggs.GetChild(parentForEggs.childCount-1).GetComponent<Image>().raycastTarget = true;
                parentForEggs.GetChild(parentForEggs.childCount - 1).GetComponent<Egg>().name = "EGG";
                stoveManager.placeEggInContainer(parentForEggs.GetChild(parentForEggs.childCount - 1).gameObject, containerPlaceNumber);
            }
        }

    }
}

/*
 * Handles a draggable egg. Pressing it picks it up under newParent with the drag sprite, dragging
 * moves it under the pointer, and releasing hands it to tableManager. placeOnOriginalPosition
 * tweens the egg home and restores its parent, sprite and sibling order. EggContainer sets
 * isBoiledEgg and containerPlaceNumber once the egg is boiled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Egg : BakeryItems
{
    [Header("Manager")]
    public EggManager eggManager;

    [Header("Other Varibales")]
    public bool isBoiledEgg;
    public int containerPlaceNumber;

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(1);
            // Picking up an egg that is still raw stops the animation of the stove it sits on;
            // boiled eggs skip this step.
            if (stoveOccupied != null && !isBoiledEgg)
            {
             
                stoveOccupied.GetComponent<Animation>().Stop();
            }
            GetComponent<Image>().sprite = dragImage;
            GetComponent<Image>().preserveAspect = true;
            transform.SetParent(newParent.transform);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 mousePosition = Input.mousePosition;
            // Lifts the item 20 pixels above the pointer; the added z gives ScreenToWorldPoint a
            // distance from the camera.
            mousePosition.y = mousePosition.y + 20;
            mousePosition.z = mousePosition.z + 100;
            transform.position = camera.ScreenToWorldPoint(mousePosition);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(gameObject);
        }
    }

    public override void placeOnOriginalPosition()
    {
        LeanTween.move(gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() => {
            eggManager.checkIfEggsFinished();
            transform.SetParent(oldParent.transform);
            GetComponent<Image>().sprite = dragEndImage;
            GetComponent<Image>().preserveAspect = false;
            transform.SetSiblingIndex(siblingNumber);
            // A drop that left isUsed false plays the wrong-move sound; the flag is then cleared
            // for the next drag.
            if(!isUsed)
            {
                SoundManager.instance.wrongMoveSound(1);
            }
            isUsed = false;
        });
    }
}

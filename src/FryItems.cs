/*
 * Handles a draggable fry item. Pressing it stops its animation, makes it fully opaque with the
 * drag sprite and moves it under newParent; dragging follows the pointer, and releasing hands it
 * to tableManager. placeOnOriginalPosition tweens it back and restores its parent and sibling
 * index. An item that is neither cooked nor burnt is made fully transparent again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FryItems : MonoBehaviour,IPointerDownHandler,IDragHandler,IPointerUpHandler
{
    [Header("Manager")]
    public TableManager tableManager;

    [Header("GameObjects")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject originalPosition;
    public GameObject stoveOccupied;

    [Header("Other Variables")]
    public string name;
    public bool isAvailabe;
    public bool isMovalbe;
    public bool isCooked;
    public bool isBurnt;
    public int siblingNumber;
    public bool isUsed;

    [Header("Camera")]
    public Camera camera;

    [Header("UI Stuff")]
    public Sprite dragImage;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(1);
            // Expects an Animation component on the item.
            transform.GetComponent<Animation>().Stop();
            GetComponent<Image>().color = new Color(1, 1, 1, 1);
            GetComponent<Image>().sprite = dragImage;
            transform.SetParent(newParent.transform);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition.y = mousePosition.y + 20;
            // Places the item 20 pixels above the pointer; the added z gives ScreenToWorldPoint
            // its distance from the camera.
            mousePosition.z = mousePosition.z + 100;
            transform.position = camera.ScreenToWorldPoint(mousePosition);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(gameObject);
        }
    }

    public void placeOnOriginalPosition()
    {
        // Items that are not movable stay where they are.
        if (isMovalbe)
        {
            LeanTween.move(gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() => {
                transform.SetParent(oldParent.transform);
                if (!isCooked && !isBurnt)
                {
                    // An alpha of 0 keeps a raw item invisible in its slot until it is picked up
                    // again.
                    GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
                transform.SetSiblingIndex(siblingNumber);
                // A drop that left isUsed false plays the wrong-move sound; the flag is then reset
                // for the next drag.
                if (!isUsed)
                {
                    SoundManager.instance.wrongMoveSound(1);
                }
                isUsed = false;
            });
        }
    }
}

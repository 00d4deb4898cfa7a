/*
 * Lets the player drag a cupcake from its stand: pressing swaps to a drag sprite and moves it to
 * another parent, dragging tracks the pointer, and release hands it to TableManager.itemDroped.
 * placeOnOriginalPosition tweens it back without checking isMovalbe. It then lets CupCakeManager
 * check for a finished cupcake and restores the sprite, parent and draw order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class CupCake : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler {

    [Header("Manager")]
    public TableManager tableManager;
    public CupCakeManager cupCakeManager;
    [Header("GameObjects")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject originalPosition;
    [Header("Other Variables")]
    public string name;
    public bool isAvailabe;
    public bool isMovalbe;
    public bool isUsed;
    public int siblingNumber;
    [Header("Camera")]
    public Camera camera;
    [Header("UI Stuff")]
    public Sprite dragImage;
    public Sprite dragEndImage;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(1f);
            transform.GetComponent<Image>().sprite = dragImage;
            transform.GetComponent<Image>().preserveAspect = true;
            transform.SetParent(newParent.transform);
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            // The added 100 in z is the distance from the camera for ScreenToWorldPoint, and the
            // added 20 keeps the cupcake slightly above the pointer.
            Vector3 newPos = Input.mousePosition;
            newPos.y = newPos.y + 20;
            newPos.z = newPos.z + 100;
            transform.position = camera.ScreenToWorldPoint(newPos);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(transform.gameObject);
        }

    }

    public void placeOnOriginalPosition()
    {
        LeanTween.move(transform.gameObject, originalPosition.transform.position, 0.3f).setOnComplete(()=> {
            cupCakeManager.checkIfcupCakeFinished();
            transform.SetParent(oldParent.transform);
            transform.GetComponent<Image>().sprite = dragEndImage;
            transform.GetComponent<Image>().preserveAspect = false;
            transform.SetSiblingIndex(siblingNumber);
            // Only an unused drop plays the wrong-move sound; isUsed is cleared either way so the
            // next drag starts fresh.
            if (!isUsed)
            {
                SoundManager.instance.wrongMoveSound(1f);
            }
            isUsed = false;

        });
    }
}

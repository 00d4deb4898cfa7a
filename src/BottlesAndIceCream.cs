/*
 * Lets a ready bottle or ice cream be pressed, dragged and dropped. The press plays the pick
 * sound, enlarges it to 1.5 and moves it under newParent. Each drag moves it under the pointer,
 * and the release hands it to TableManager.itemDroped, which passes it straight to the
 * GameManager. placeOnOriginalPosition tweens it back over 0.3 seconds, then restores its parent,
 * sibling index and scale, with isUsed choosing between a wrong-move sound and an opaque reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A ready bottle or ice cream that is dragged from its place straight to a customer.
/// </summary>
public class BottlesAndIceCream : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [Header("Manager")]
    public TableManager tableManager;

    [Header("GameObjects")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject originalPosition;

    [Header("Other Variables")]
    public string name;
    public bool isUsed;
    public int siblingNumber;

    [Header("Camera")]
    public Camera camera;

    public void OnPointerDown(PointerEventData eventData)
    {
        SoundManager.instance.itemPickSound(1f);
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        transform.SetParent(newParent.transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newPos = Input.mousePosition;
        // The item sits 20 screen pixels above the pointer, and z becomes the distance in front of
        // the camera that ScreenToWorldPoint uses: 100 units when the pointer's z is 0.
        newPos.y = newPos.y + 20;
        newPos.z = newPos.z + 100;
        transform.position = camera.ScreenToWorldPoint(newPos);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        tableManager.itemDroped(transform.gameObject);
    }

    public void placeOnOriginalPosition()
    {
        LeanTween.move(transform.gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() =>
        {
            transform.SetParent(oldParent.transform);
            // The saved sibling index puts it back in its old draw order among its siblings.
            transform.SetSiblingIndex(siblingNumber);
            transform.localScale = Vector3.one;
            if (!isUsed)
            {
                SoundManager.instance.wrongMoveSound(1f);
            }
            else
            {
                // Serving or binning made it see-through; the next one stands ready in its place.
                transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            // Clearing isUsed after either branch leaves the next return judged by the next drop
            // alone.
            isUsed = false;
        });
    }
}

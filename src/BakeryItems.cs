using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of the egg, pancake and red beans: a plain draggable item that the subclasses override.
/// </summary>
public class BakeryItems : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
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
    public bool isMovalbe;
    public bool isCooked;
    public bool isBurnt;
    public int siblingNumber;
    public bool isUsed;

    [Header("Camera")]
    public new Camera camera;

    [Header("UI Stuff")]
    public Sprite dragImage;
    public Sprite dragEndImage;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(1);
            GetComponent<Image>().sprite = dragImage;
            transform.SetParent(newParent.transform);
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 mousePosition = Input.mousePosition;
            mousePosition.y = mousePosition.y + 20;
            mousePosition.z = mousePosition.z + 100;
            transform.position = camera.ScreenToWorldPoint(mousePosition);
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(gameObject);
        }
    }

    public virtual void placeOnOriginalPosition()
    {
        LeanTween.move(gameObject, originalPosition.transform.position, 0.3f).setOnComplete(() => {
            transform.SetParent(oldParent.transform);
            transform.SetSiblingIndex(siblingNumber);
            if (!isUsed)
            {
                SoundManager.instance.wrongMoveSound(1);
            }
            isUsed = false;
        });
    }
}

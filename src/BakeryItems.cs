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

    /// <summary>
    /// Empty here; the egg, the pancake and the red beans each pick up, drag, drop and go back in
    /// their own way.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    public virtual void placeOnOriginalPosition()
    {
    }
}

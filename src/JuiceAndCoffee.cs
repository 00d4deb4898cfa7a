/*
 * Base class for drink dispensers whose filled cup can be dragged while isMoveAble is true.
 * Pointer down scales objectToDrag 1.2 times and reparents it under parent, and drag moves it 30
 * pixels above the mouse. Pointer up always hands the dispenser to tableManager.dropDrinks, even
 * when nothing was movable. placeItemOnOriginalPosition does nothing here and is meant to be
 * overridden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JuiceAndCoffee : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
	[Header("Variables")]
	public bool isLocked = false;
	public bool isMoveAble = false;
	public string name;
	public bool isUsed = false;
	public bool isFilled = false;
	[Header("Sprites")]
	public Sprite[] pouringImages;
	public Image pouring;
	public Image fillingOfDrink;
	[Header("Managers")]
	public TableManager tableManager;
	[Header("Camera")]
	public Camera mainCamera;
	[Header("GameObjects")]
	public GameObject oldParent;
	public GameObject parent;
	public GameObject basePosition;
	public GameObject objectToDrag;
	public GameObject[] buttons;

	//custom event systems
	public void OnPointerDown(PointerEventData eventData) {
		if (isMoveAble) {
			SoundManager.instance.itemPickSound(1);
			objectToDrag.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			objectToDrag.transform.SetParent(parent.transform);
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		tableManager.dropDrinks(transform.gameObject);
	}

	public void OnDrag(PointerEventData eventData) {
		if (isMoveAble) {
			Vector3 vec = Input.mousePosition;
			vec.y += 30;
			vec.z += 100;
			objectToDrag.transform.position = mainCamera.ScreenToWorldPoint(vec);
		}
	}

	public virtual void placeItemOnOriginalPosition() {
	}
}

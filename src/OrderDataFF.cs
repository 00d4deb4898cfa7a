using UnityEngine;

/// <summary>
/// The item name of one picture in a customer's order box.
/// </summary>
public class OrderDataFF : MonoBehaviour
{
    public string itemName;
}

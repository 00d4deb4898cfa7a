/*
 * Loads the order data once from a text resource, parses it with LitJson and exposes the first
 * created instance as a static reference.
 */
using UnityEngine;
using LitJson;

public class OrderData : MonoBehaviour {

    public static OrderData instance;
    public JsonData jsonObject;
    public string jsonString;

    // Use this for initialization
    void Start () {
        // Start runs after every Awake, so jsonObject is null until this runs. A missing resource
        // makes Resources.Load return null, and then .text throws.
        TextAsset jsonTextFile = Resources.Load("AllDataFF") as TextAsset;
        jsonString = jsonTextFile.text;
        jsonObject = JsonMapper.ToObject(jsonString);
    }

    void Awake () {
        if (instance == null) {
            instance = this;
        }
    }
}

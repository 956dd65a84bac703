/*
 * Spinning pickup. When the car body enters its trigger, it tells GameScript a coin was collected,
 * adds coinValue to the persisted VartualAmount float and destroys itself. Start tilts it 90
 * degrees about X, and Update turns it one degree about its local Z axis each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinScript : MonoBehaviour
{
    private float virtualCurrency;

    private float coinValue = 50;

    private GameScript gameScript;

    public Transform _transform;

    public float amount;

    public virtual void Awake()
    {
        _transform = transform;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Only a collider named CarBody collects the coin; every other collider passes through.
        if (other.name == "CarBody")
        {
            AddVartualCurrencyAmount();
            GameObject.Destroy(gameObject);
        }
    }

    public virtual void Update()
    {
        _transform.Rotate(new Vector3(0, 0, 1));
    }

    public virtual void Start()
    {
        gameScript = (GameScript)GameObject.Find("UIGameObject").GetComponent("GameScript");
        _transform.eulerAngles = new Vector3(90, 0, 0);
    }

    public virtual float GetVartualCurrencyAmount()
    {
        // A missing total is stored as 0 before it is read.
        if (!PlayerPrefs.HasKey("VartualAmount"))
        {
            PlayerPrefs.SetFloat("VartualAmount", 0);
        }
        return PlayerPrefs.GetFloat("VartualAmount");
    }

    public virtual void AddVartualCurrencyAmount()
    {
        gameScript.CoinCollectListener();
        // Read-modify-write of the saved total: a stored 200 becomes 250 with the default
        // coinValue of 50.
        amount = GetVartualCurrencyAmount() + coinValue;
        PlayerPrefs.SetFloat("VartualAmount", amount);
    }

    public virtual int GetPreference(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            SetPreference(key, 1);
        }
        return PlayerPrefs.GetInt(key);
    }

    public virtual void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
}

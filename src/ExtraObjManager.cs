using UnityEngine;

/// <summary>
/// Only logs physics contacts on this object.
/// </summary>
public class ExtraObjManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("something hit me!");
    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("something hit me!");
    }
}

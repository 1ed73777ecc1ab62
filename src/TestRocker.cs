/*
 * Each frame reads the MoveX and MoveY axes, caps the vector's length at maxForce, and pushes the
 * attached Rigidbody with it.
 */
using UnityEngine;

public class TestRocker : MonoBehaviour {
    public float maxForce = 5;

	// Update is called once per frame
	void Update () {
        float x = GameInput.GameInputManager.GetAxis("MoveX");
        float y = GameInput.GameInputManager.GetAxis("MoveY");
        Vector3 dir = new Vector3(x,y,0);
        if (dir.magnitude > maxForce)
        {
            dir = dir.normalized * maxForce;
        }
        transform.GetComponent<Rigidbody>().AddForce(dir);
	}
}

/*
 * Joins a colliding object to this object's Rigidbody when that object has the configured tag and
 * a CharacterJoint, and remembers it as currentConnected. Detach(true) destroys that joint and
 * clears the flags. Detach(false) on an unconnected object starts a coroutine that adds a new
 * joint back after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Connectable : MonoBehaviour
{

public string          connectedTag;
[HideInInspector]
public GameObject      currentConnected;
/// <summary>
/// Set by a collision or by the coroutine, and cleared only by Detach(true).
/// </summary>
bool isConnect              = false;
bool isButtonPressed        = false;


void Start () {
}

// Update is called once per frame
void Update () {
    if(isConnect && isButtonPressed)
        {

    }

}

void OnCollisionEnter(Collision col)
{
    if (col.gameObject.tag == connectedTag && col.gameObject.GetComponent<CharacterJoint>() != null)
        {
            // The joint sits on the tagged object and points back at this body, so that object
            // is joined only while it has a CharacterJoint.
            col.gameObject.GetComponent<CharacterJoint>().connectedBody = this.gameObject.GetComponent<Rigidbody>();                        
            currentConnected                                                    = col.gameObject;
            isConnect                                                           = true;
    }
}


public void Detach(bool state)
{
    // currentConnected is kept after the joint is destroyed, so a later Detach(false) can reattach
    // the same object.
    if(state && currentConnected !=null)
        {
        Destroy(currentConnected.GetComponent<CharacterJoint>());
        isConnect            =false;
        isButtonPressed      = false;
    }

     else if (!isConnect && currentConnected != null)
        {
            StartCoroutine(AttachJoint());
    }
    }

IEnumerator AttachJoint()
{

    yield return new WaitForSeconds(5);

    // Checked again after the wait because a collision may have reconnected the object meanwhile,
    // and without this check a second joint would be added.
    if (!isConnect)
        {
        currentConnected.AddComponent<CharacterJoint>().connectedBody = this.gameObject.GetComponent<Rigidbody>();
        isConnect = true;
    }
        }

}

/*
 * Counts delivered objectives. When this object enters or touches a collider tagged "Connect", it
 * clears that tag so the same object can't count twice, lowers GameManager.Instance.Objectives by
 * one and runs LevelCheck.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveControl : MonoBehaviour
{
    private bool isFirst;
void Start()
{
    
}

void Update()
{
    Debug.Log("Objective: " + GameManager.Instance.Objectives);
}

void OnTriggerEnter(Collider col)
{
    if (col.tag == "Connect")
    {
            isFirst          = true;
            col.gameObject.tag = "Untagged";
            GameManager.Instance.Objectives -= 1;
            GameManager.Instance.LevelCheck();
    }
}

void OnCollisionEnter(Collision col)
{
    if(col.gameObject.tag == "Connect")
    {
            col.gameObject.tag = "Untagged";
            isFirst            = true;
            GameManager.Instance.Objectives -= 1;

        // Only the collision path removes the touched object's minimap marker, and only when it
        // has a bl_MiniMapItem.
        if(col.gameObject.GetComponent<bl_MiniMapItem>())
            col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);

            GameManager.Instance.LevelCheck();
    }
}


IEnumerator FalseisFirst()
{
    yield return new WaitForSeconds(2f);
    isFirst = false;
}
}

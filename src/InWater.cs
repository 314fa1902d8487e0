/*
 * Marks the level lost ("Loose") and runs GameManager's LevelCheck when this object collides with
 * a "Water"-tagged object.
 */
using UnityEngine;

public class InWater : MonoBehaviour {

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag=="Water")
        {
            GameManager.Instance.GameStatus="Loose";
            GameManager.Instance.LevelCheck();
        }
    }
}

/*
 * Ends the level as lost when this object collides with anything tagged "Floor", by setting
 * "Loose" and calling LevelCheck.
 */
using UnityEngine;

public class FloorCheck : MonoBehaviour {
    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag=="Floor")
        {
            GameManager.Instance.GameStatus="Loose";
            GameManager.Instance.LevelCheck();
        }
    }
}

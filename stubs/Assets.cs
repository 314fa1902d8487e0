// Stand-ins for the minimap asset (bl_MiniMap, bl_MiniMapItem) and the car camera asset
// (RCCCarCamera, RCCCameraOrbit): the map and the camera follow their target, and a marker can be
// removed.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;

    void Update()
    {
        if (m_Target) transform.position = m_Target.transform.position;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool immediate) => Destroy(this);
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;

    void Update()
    {
        if (playerCar) transform.position = playerCar.position;
    }
}

public class RCCCameraOrbit : MonoBehaviour
{
    public Transform target;
}

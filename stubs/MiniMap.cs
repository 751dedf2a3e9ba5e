// Stand-in for the minimap kit, which can't be had here: the map's target and the items' markers.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    // The item's icon on the map.
    public GameObject marker;

    public void DestroyItem(bool immediate)
    {
        Destroy(marker);
    }
}

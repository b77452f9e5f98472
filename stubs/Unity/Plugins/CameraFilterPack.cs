// Stand-in for the Camera Filter Pack plug-in's six screen effects: no renderer, they keep the state the game sets.
// Not the real plug-in.
using UnityEngine;

public class CameraFilterPack_Color_GrayScale : MonoBehaviour { }
public class CameraFilterPack_Edge_Golden : MonoBehaviour { }
public class CameraFilterPack_Edge_Sobel : MonoBehaviour { }
public class CameraFilterPack_Edge_Neon : MonoBehaviour { }

public class CameraFilterPack_Drawing_BluePrint : MonoBehaviour
{
    public int color;
    public void SetColor(int index) { color = index; }
}

public class CameraFilterPack_FX_Spot : MonoBehaviour
{
    public float Radius = 0.7f;
}

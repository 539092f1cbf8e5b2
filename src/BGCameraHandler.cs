/*
 * On start, this object's camera becomes the manager's background camera if none is registered and
 * the object is named BG_Camera. If the manager still has no background camera after that, this
 * camera is given a solid clear colour from backgroundColour.
 */
using UnityEngine;

[AddComponentMenu("Utils/Other/BGCameraHandler")]
public class BGCameraHandler : MonoBehaviour
{
    private Camera bgCamera;

    public Color backgroundColour = Color.black;

    void Start()
    {
        bgCamera = gameObject.GetComponent<Camera>();

        if (bgCamera != null && GMBase.InstanceBase.bgCamera == null && bgCamera.gameObject.name == "BG_Camera")
        {
            GMBase.InstanceBase.bgCamera = bgCamera;
        }

        if (GMBase.InstanceBase.bgCamera == null && bgCamera != null)
        {
            bgCamera.clearFlags = CameraClearFlags.SolidColor;
            bgCamera.backgroundColor = backgroundColour;
        }
    }
}

// Stand-ins for the parts of the first-person kit (the vp_ classes) that the scripts use: the
// kit's movement, look, crosshair, HUD and respawn logic are not here, only the state the scripts
// read and set.
using UnityEngine;

public class vp_FPInput : MonoBehaviour
{
    public bool isCrouch;
}

public class vp_NGUICrosshair : MonoBehaviour
{
    public bool AssistedTargeting;
}

public class vp_UITouchLook : MonoBehaviour
{
    public Vector2 RotationSensitivity;
}

public class vp_NGUISimpleHUDMobile : MonoBehaviour { }

/// <summary>Puts its object back where it stood when the level began.</summary>
public class vp_Respawner : MonoBehaviour
{
    Vector3 spawnPoint;

    void Start() { spawnPoint = transform.position; }

    public void PickSpawnPoint() { transform.position = spawnPoint; }
}

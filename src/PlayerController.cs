using UnityEngine;

public class PlayerController : RaycastBase
{
    public static PlayerController Instance;
}

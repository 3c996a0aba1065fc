using UnityEngine;

public class ProjectileObj : MonoBehaviour {

    // The colour the projectile carries, compared with a struck clock's ActivColor
    public ColorCode ActivColorCode;
}

/*
 * Spawns a coloured projectile at the active clock's edge point and sends it away from the clock
 * along that line. ActiveClock and BoxMaterials must be set first; a shot after game over does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileShooter : MonoBehaviour {

    public GameObject ActiveClock;
    public Dictionary<ColorCode, Material> BoxMaterials;

    public float ProjectileSpeed = 10f;
    public float ProjectileScale = 0.2f;

    /// <summary>
    /// The projectile leaves the active clock's needle edge and flies along the needle. No shot
    /// leaves once the game is over.
    /// </summary>
    public void ShootProjectile(ColorCode colorCode) {
        if (Constants.IsGameOver)
            return;

        ClockController clockController = ActiveClock.GetComponent<ClockController>();
        Vector3 edge = clockController.GetActiveClockEdgeTransform().position;
        // From the active clock's transform to its edge point, so the shot flies outward along
        // that line.
        Vector3 direction = edge - clockController.GetActiveClockTransform().position;

        GameObject projectile = new GameObject("projectile");
        projectile.tag = "projectile";
        projectile.AddComponent<ProjectileObj>().ActivColorCode = colorCode;
        // A colour missing from BoxMaterials throws KeyNotFoundException here.
        projectile.AddComponent<MeshRenderer>().material = BoxMaterials[colorCode];
        projectile.AddComponent<BoxCollider>();
        projectile.transform.position = edge;
        projectile.transform.localScale = new Vector3(ProjectileScale, ProjectileScale, ProjectileScale);
        // Normalized so the speed is ProjectileSpeed whatever the distance: an edge 0.5 above the
        // centre gives velocity (0, 10, 0).
        projectile.AddComponent<Rigidbody>().velocity = direction.normalized * ProjectileSpeed;
    }
}

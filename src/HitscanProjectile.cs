using System.Collections;
using UnityEngine;

public class HitscanProjectile : Projectile {

    private void OnEnable() {
        // Hits instantly up to 100 units ahead; with nothing hit, no impact fires.
        if (Physics.Raycast(new Ray(transform.position, transform.forward), out var hit, 100f, GameManager.ThingsProjectilesCanHit)) {
            Impact(hit.collider.gameObject, hit.point, hit.normal, transform.forward);
        }
        // Destruction waits a frame so the impact listeners run to completion this frame.
        StartCoroutine(DestroyAfterOneFrame());
    }

    private IEnumerator DestroyAfterOneFrame() {
        yield return null;
        Destroy(gameObject);
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// Lobs Projectile from this object to Target along an arc, once, 1.5 s after Start.
/// </summary>
public class ThrowSimulation : MonoBehaviour {
    public Transform Target;
    public Transform Projectile;
    Transform myTransform;
    public float firingAngle = 45.0f;
    public float gravity = 9.8f;

    void Awake() {
        myTransform = transform;
    }

    void Start() {
        StartCoroutine(SimulateProjectile());
    }

    IEnumerator SimulateProjectile() {
        // Wait a moment before starting.
        yield return new WaitForSeconds(1.5f);

        // This is our initial position before applying velocity and gravity.
        Projectile.position = myTransform.position + new Vector3(0, 0, 0);

        // Compute the distance to the target.
        float target_Distance = Vector3.Distance(Projectile.position, Target.position);

        // Calculate the velocity needed to throw the object to the target at
        // the specified angle.
        float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

        // Extract the X and Y components of the velocity due to firing angle.
        float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
        // projectile_Velocity holds the squared speed (range = v²·sin2θ/g), hence the roots;
        // firingAngle must stay between 0 and 90. Example: 10 units at 45° with gravity 9.8 gives
        // v² = 98, Vx = Vy ≈ 7, flight ≈ 1.43 s.
        float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

        // How long until the target is struck.
        float flightDuration = target_Distance / Vx;

        // Rotate projectile to face the target.
        Projectile.rotation = Quaternion.LookRotation(Target.position - Projectile.position);

        float elapse_time = 0;

        while(elapse_time < flightDuration) {
            // Translate works in local space, so this relies on the LookRotation above aiming
            // local Z at the target.
            Projectile.Translate(0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);

            elapse_time += Time.deltaTime;

            yield return null;
        } }
        }

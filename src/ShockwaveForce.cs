/*
 * While postShockFX is playing, pushes every Rigidbody within radius away from this object each
 * frame, using Unity's explosion force, which weakens with distance.
 */
using UnityEngine;

public class ShockwaveForce : MonoBehaviour
{
    public float radius = 10f;
    public float force = 5f;
    public ParticleSystem postShockFX;
    Rigidbody rigidBody;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(postShockFX.isPlaying)
        {
            ShockWave();
        }
    }

    void ShockWave()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach(Collider hit in colliders)
        {
            // Colliders without a Rigidbody on their own object are skipped.
            rigidBody = hit.GetComponent<Rigidbody>();
            if(rigidBody != null)
            {
                rigidBody.AddExplosionForce(force, explosionPos, radius);
            }
        }
    }
}

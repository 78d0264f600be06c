using UnityEngine;

/// <summary>
/// Each physics step this pushes the body along its own forward axis, pulls it toward its own down
/// axis, and realigns it to the ground below.
/// </summary>
public class GravityElement : MonoBehaviour {

    public LayerMask RayCastLayerMask;
	// Use this for initialization
	void Start () {
        RayCastLayerMask = 1 << LayerMask.NameToLayer("Ground");
    }
	
	// FixedUpdate runs once per physics step, so the constant forces do not follow the frame rate
	void FixedUpdate () {
        GetComponent<Rigidbody>().AddForce(transform.forward * 50);
        RaycastHit hit;
        // Only Ground-layer colliders within 10 units count. With no hit, the rotation is left
        // unchanged.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 10,(int)RayCastLayerMask))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal), Time.deltaTime * 10);
            // Keeping the right axis and using the hit normal as up keeps forward tangent to the
            // surface.
            transform.rotation = Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal);
        }
        GetComponent<Rigidbody>().AddForce(-transform.up * 10);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, -transform.up);
    }

}

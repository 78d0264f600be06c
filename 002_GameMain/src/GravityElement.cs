using UnityEngine;

/// <summary>
/// Each frame this pushes the body along its own forward axis, pulls it toward its own down axis,
/// and realigns it to the ground below.
/// </summary>
public class GravityElement : MonoBehaviour {

    public LayerMask RayCastLayerMask;
	// Use this for initialization
	void Start () {
        RayCastLayerMask = 1 << LayerMask.NameToLayer("Ground");
    }
	
	// Update is called once per frame
	void Update () {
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

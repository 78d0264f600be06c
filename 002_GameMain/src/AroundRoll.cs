using UnityEngine;
/// <summary>
/// 矿车围绕星球表面滚动
/// </summary>
public class AroundRoll : MonoBehaviour
{
    /// <summary>
    /// 层级遮罩
    /// </summary>
    public LayerMask RayCastLayerMask;
    // Use this for initialization 
    void Start()
    {

    }

    // FixedUpdate runs once per physics step, so the constant forces do not follow the frame rate
    void FixedUpdate()
    {
        // Every physics step the cart is pushed forward by 50 and toward the surface by 10.
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        rigidbody.AddForce(transform.forward * 50);

        RaycastHit hit;
        // A ray cast 10 units down along local up turns the cart so its up matches the surface
        // normal and its forward stays along the surface.
        if (Physics.Raycast(transform.position, -transform.up, out hit, 10, RayCastLayerMask))
        {
            transform.rotation = Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal);
        }
        rigidbody.AddForce(-transform.up * 10);
    }
    /// <summary>
    /// 画出调试线
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, -transform.up);
    }
}

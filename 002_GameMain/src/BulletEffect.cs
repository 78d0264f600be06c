/*
 * Keeps a projectile facing along its path of travel each frame. It destroys the projectile six
 * seconds after each enable. On destruction it spawns an active copy of its first child at its
 * final position, unless a "Wall" trigger caused the destruction.
 */
using UnityEngine;

public class BulletEffect : MonoBehaviour
{
    private Vector3 m_previourPosition;
    private Vector3 m_direction;
    private Quaternion m_q;

    public float m_fireValue;
    public bool m_isTriggerWall;
    void Awake()
    {
        m_previourPosition = gameObject.transform.position;
    }
    void OnEnable()
    {
        m_isTriggerWall = false;

        // The six-second timer starts again on every enable, and the wall flag is reset with it.
        Destroy(gameObject, 6f);
    }
    /// <summary>
    /// 子弹的旋转
    /// </summary>
    public void LateUpdate()
    {
        // The rotation comes from the movement since last frame; while the projectile is
        // stationary the rotation is left as it is.
        if (gameObject.transform.position != m_previourPosition)
        {
            m_direction = gameObject.transform.position - m_previourPosition;
            // FromToRotation turns the current forward onto the movement direction, and
            // multiplying on the left applies that turn in world space.
            m_q = Quaternion.FromToRotation(gameObject.transform.forward, m_direction);
            gameObject.transform.rotation = m_q * gameObject.transform.rotation;
        }
        m_previourPosition = gameObject.transform.position;
    }

    /// <summary>
    /// 激发制造火焰
    /// </summary>
    void OnDestroy()
    {
        if (!m_isTriggerWall)
        {
            GameObject go = Instantiate(transform.GetChild(0).gameObject);
            go.transform.position = gameObject.transform.position;
            go.SetActive(true);
        }

    }
    /// <summary>
    /// 碰到墙体时销毁子弹，不产生火焰
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Wall"))
        {
            // The flag is set before Destroy, so OnDestroy sees it and skips spawning the child
            // copy.
            m_isTriggerWall = true;
            Destroy(gameObject);
        }
    }
}

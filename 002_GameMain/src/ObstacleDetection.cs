/*
 * Each frame, Detection casts three rays from the object's position along its local forward, right
 * and left axes and checks each hit object's tag against ObstacleTags. When the forward ray is
 * blocked, it yaws the object in local space: away from a single side obstacle, around when both
 * sides are blocked, and a random ±90 when neither is. This repeats every frame while the forward
 * ray keeps hitting. IsObstacle latches true on any tagged hit and clears only after the rays have
 * stayed clear for more than 0.8 s.
 */
using UnityEngine;

public class ObstacleDetection : MonoBehaviour{

    /// <summary>
    /// Start overwrites whatever the inspector set with the five fixed tags.
    /// </summary>
    public string[] ObstacleTags;
    public float MoveSpeed = 2;
    /// <summary>
    /// Side rays use this full length; the forward ray uses half of it (1 with the default 2).
    /// </summary>
    public float ColliderDistance=2;
    Vector3 pos;

    bool IsForward = false;
    bool IsInLeft = false;
    bool IsInRight = false;
    private bool _IsObstacle = false;
    /// <summary>
    /// Unlike the per-ray results, this stays true after a hit until the timer in Detection clears
    /// it.
    /// </summary>
    public bool IsObstacle { get { return _IsObstacle; } }
    float timer;

    //缓存的组件
    private Transform m_transform;
    private GravityElement gravityElement;
    // Use this for initialization
    void Start () {
        m_transform = transform;
        ObstacleTags = new string[] { "ObStone_1", "ObStone_2", "ObStone_3", "ObStone_4", "ObStone_5" };
        gravityElement = transform.GetComponent<GravityElement>();
    }

    // Update is called once per frame
    void Update () {
        Detection();
    }
    void MoveForward()
    {
        if (_IsObstacle&& !IsForward)
        {
            pos = m_transform.localEulerAngles;
        }
    }
    void Detection()
    {
        IsForward = DirectionForward();
        IsInLeft = DirectionLeft();
        IsInRight = DirectionRight();

        // Turns happen only when the forward ray hits. Side hits alone set IsObstacle but do not
        // steer.
        if (IsForward)
        {
            if (IsInLeft && !IsInRight)
            {
                // Multiplying on the right applies the yaw about the object's own up axis. A
                // positive yaw turns it to the right, away from the left obstacle.
                float yaw = RotateAngles(pos.y + 90);
                m_transform.rotation = m_transform.rotation * Quaternion.Euler(0, yaw, 0);
                DebugUtil.Log("左边障碍物 向右转","red");
            }
            else if (!IsInLeft && IsInRight)
            {
                // Example: if pos.y is 0, RotateAngles(-90) gives 270, the same heading as -90,
                // which is a left turn.
                float yaw = RotateAngles(pos.y - 90);
                m_transform.rotation=  m_transform.rotation * Quaternion.Euler(0, yaw, 0);
                DebugUtil.Log("右边障碍物 向左转","red");
            }
            else if (IsInLeft && IsInRight)
            {
                float yaw = RotateAngles(pos.y + 180);
                m_transform.rotation = m_transform.rotation * Quaternion.Euler(0, yaw, 0);
                DebugUtil.Log("左右都有障碍物 向后转","red");
            }
            else
            {
                // Random_1_1 returns only -1 or 1, so this turns 90 degrees either way with equal
                // chance.
                float yaw = RotateAngles(pos.y + Random_1_1() * 90);
                m_transform.rotation = m_transform.rotation * Quaternion.Euler(0, yaw, 0);
                DebugUtil.Log("只有前面有障碍物 随机转","red");
            }
        }
        else
        {
            // Counts time only while every ray is clear; after more than 0.8 s of that, IsObstacle
            // resets.
            if(!IsInLeft&& !IsInRight && IsObstacle)
            {
                timer+=Time.deltaTime;
                if (timer > 0.8f)
                {
                    timer = 0;
                    _IsObstacle = false;
                }
            }
        }
    }

    bool DirectionForward()
    {
        // This local name shadows the IsObstacle property and holds only this ray's result, while
        // _IsObstacle is latched for the whole component.
        bool IsObstacle = false;
        RaycastHit hit;
        // Subtracting the position turns the transformed point into the object's forward axis in
        // world space.
        Vector3 direction = m_transform.TransformPoint(Vector3.forward) - m_transform.position;
        if (Physics.Raycast(m_transform.position, direction, out hit, ColliderDistance/2))
        {
            if (CompareTags(hit.transform.gameObject.tag))
            {
                _IsObstacle = true;
                IsObstacle  = true;         
            }
        }
        return IsObstacle;
    }

    bool DirectionRight()
    {
        bool IsObstacle = false;
        RaycastHit hit;
        Vector3 direction = m_transform.TransformPoint(Vector3.right) - m_transform.position;
        if (Physics.Raycast(m_transform.position, direction, out hit, ColliderDistance))
        {
            if (CompareTags(hit.transform.gameObject.tag))
            {
                _IsObstacle = true;
                IsObstacle = true;
            }
        }
        return IsObstacle;
    }

    bool DirectionLeft()
    {
        bool IsObstacle = false;
        RaycastHit hit;
        Vector3 direction = m_transform.TransformPoint(-Vector3.right) - m_transform.position;
        if (Physics.Raycast(m_transform.position, direction, out hit, ColliderDistance))
        {
            if (CompareTags(hit.transform.gameObject.tag))
            {
                _IsObstacle = true;
                IsObstacle = true;
            }
        }
        return IsObstacle;
    }

    bool CompareTags(string name)
    {
        bool ret = false;
        // Exact, case-sensitive match against each tag; the loop stops at the first match.
        for(int i = 0; i < ObstacleTags.Length; i++)
        {
            if (ObstacleTags[i].Equals(name))
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    //将角度转换到0-360以内
    float RotateAngles(float Angles)
    {
        float angles = 0;
        if (Angles >= 0)
        {
            // Example: 450 gives 450 - 1*360 = 90. Casting to int truncates toward zero.
            angles = Angles - (int)(Angles / 360)*360;
        }
        else
        {
            // Negative input needs one extra turn because truncation rounds toward zero. For
            // example, -90 gives (int)(-0.25) = 0, so -90 - (0-1)*360 = 270.
            angles = Angles - ((int)(Angles / 360)-1)*360;
        }
        return angles;
    }

    float Random_1_1()
    {
        // The integer overload excludes the upper bound, so this yields -1, 0 or 1; on 0 it draws
        // again until it gets ±1.
        float a = Random.Range(-1, 2);
        if (a == 0)
        {
            a = Random_1_1();
        }
        return a;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the three rays with the same lengths the casts use, so the detection range shows
        // in the Scene view.
        Gizmos.DrawLine(transform.position, transform.TransformPoint(Vector3.forward * ColliderDistance/2));
        Gizmos.DrawLine(transform.position, transform.TransformPoint(Vector3.right* ColliderDistance));
        Gizmos.DrawLine(transform.position, transform.TransformPoint(Vector3.left * ColliderDistance));
    }
}

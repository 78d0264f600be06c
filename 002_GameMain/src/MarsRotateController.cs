/*
 * Lets the player spin TotalPointNodes by dragging. OnDrag stores clamped mouse axis values, and
 * Update rotates by them each frame at a speed that decays after release. Rotation works only
 * while manualSwitch is on and UIManager's form stack is empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SUIFW;

public class MarsRotateController : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// Static, so it switches rotation for every instance at once.
    /// </summary>
    public static bool manualSwitch = true;

    /// <summary>
    /// 速度-阻力系统
    /// </summary>
    public float speed = 4;
    [SerializeField]
    private float axisX = 1;
    [SerializeField]
    private float axisY = 1;
    private bool onDrag = false;
    private float tempSpeed;
    [SerializeField]
    private float crestValue = 4;//峰值
    private float cXY;


    public void OnDrag(PointerEventData eventData)
    {
        if (!IsOpenStarRotate())
            return;

        onDrag = true;
        axisX = -Input.GetAxis("Mouse X");
        axisY = Input.GetAxis("Mouse Y");
        // Flick size used as a divisor in Rigid; capped at 4 and set to 1 when zero. Axis values
        // (3, 4) give 5, which becomes 4.
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
        if (cXY > 4)
            cXY = 4;

        if (cXY == 0)
            cXY = 1;

        // Each axis is clamped to ±crestValue.
        if (Mathf.Abs(axisX) > crestValue && axisX > 0)
        {
            axisX = crestValue;
        }
        else if (Mathf.Abs(axisX) > crestValue && axisX < 0)
        {
            axisX = -crestValue;
        }
        if (Mathf.Abs(axisY) > crestValue && axisY > 0)
        {
            axisY = crestValue;
        }
        else if (Mathf.Abs(axisY) > crestValue && axisY < 0)
        {
            axisY = -crestValue;
        }
    }

    void Awake()
    {
        // Overrides whatever crestValue was serialized.
        crestValue = 4;
    }

    void OnMouseDown()
    {
        axisX = 0;
        axisY = 0;
    }

    void OnMouseDrag()
    {
    }

    /// <summary>
    /// 速度-阻力系统
    /// </summary>
    private float Rigid()
    {
        // While dragging, the speed holds at speed. After release it drops by speed × 2 / cXY per
        // second. With speed 4 and cXY 4 it falls 2 per second and stops after 2 s; with cXY 1 it
        // stops after 0.5 s.
        if (onDrag)
        {
            tempSpeed = speed;
        }
        else
        {
            if (tempSpeed > 0)
            {
                tempSpeed -= speed * 2 * Time.deltaTime / cXY;
            }
            else
            {
                tempSpeed = 0;
            }
        }
        return tempSpeed;
    }

    void Update()
    {
        if (IsOpenStarRotate())
        {
            // Rigid decays the speed, so it runs once a frame.
            float rigid = Rigid();
            // Zeroing the axes at zero speed also stops the extra rotation below.
            if (rigid <= 0)
            {
                axisX = 0;
                axisY = 0;
            }
            TotalPointNodes.Instance.transform.Rotate(new Vector3(axisY, axisX, 0) * rigid, Space.World);

            // Without the button held, the drag ends and an extra half-axis rotation is added each
            // frame until the axes are zeroed.
            if (!Input.GetMouseButton(0))
            {
                onDrag = false;
                TotalPointNodes.Instance.transform.Rotate(new Vector3(axisY, axisX, 0) * 0.5f, Space.World);
            }
        }
    }

    bool IsOpenStarRotate()
    {
        return manualSwitch && UIManager.GetInstance().ShowCurrentStackUIFormsCount() == 0;
    }

}

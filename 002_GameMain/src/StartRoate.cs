/*
 * Rotates the parent transform by mouse drag, with inertia after release. It works only while
 * manualSwitch is true and UIManager has no UI forms open. Dragging stores the clamped mouse axes
 * and the drag size cXY. Each Update rotates the parent by those axes times the speed from Rigid,
 * which stays at full speed while dragging and then decays toward zero, more slowly after faster
 * drags.
 */
using UnityEngine;
using SUIFW;

public class StartRoate : MonoBehaviour
{
    /// <summary>
    /// Static, so one switch turns drag rotation on or off for every instance.
    /// </summary>
    public static bool manualSwitch = true;
    public float speed = 4.0F;
    private bool onDrag;
    [SerializeField]
    private float axisX = 1;
    [SerializeField]
    private float axisY = 1;
    [SerializeField]
    private float crestValue = 4;
    private float tempSpeed;
    private void Awake()
    {
        // Awake sets this back to 4, replacing any serialized value.
        crestValue = 4;
    }


    private float cXY;

    void OnMouseDown()
    {
        // A new press zeroes the axes, which stops any leftover spin before the drag sets fresh
        // ones.
        axisX = 0;
        axisY = 0;
    }

    void OnMouseDrag()
    {
        if (IsOpenStarRotate())
        {
            {
                onDrag = true;
                axisX = -Input.GetAxis("Mouse X");
                axisY = Input.GetAxis("Mouse Y");
                // cXY is capped at 4, and 0 is replaced by 1 so that Rigid never divides by zero.
                cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
                if (cXY > 4)
                {
                    cXY = 4;
                }
                if (cXY == 0)
                {
                    cXY = 1;
                }
                // Each axis is clamped to ±crestValue; with the default 4, a value of 6.5 becomes
                // 4.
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
        }
    }
    float Rigid()
    {

        if (onDrag)
        {
            tempSpeed = speed;
        }
        else if (tempSpeed > 0)
        {
            // Example: speed 4, cXY 2 and deltaTime 0.02 subtract 4*2*0.02/2 = 0.08 per call. A
            // larger cXY means a slower slowdown.
            tempSpeed -= speed * 2 * Time.deltaTime / cXY;
        }
        else
        {
            tempSpeed = 0;
        }
        return tempSpeed;
    }
    void Update()
    {
        if (IsOpenStarRotate())
        {
            {
                // Update calls Rigid twice, and while coasting each call subtracts another decay
                // step. Once the speed reaches 0, the axes are zeroed.
                if (Rigid() <= 0)
                {
                    axisX = 0;
                    axisY = 0;
                }
                // Vertical mouse motion tilts around world X, and horizontal motion, negated in
                // OnMouseDrag, spins around world Y.
                transform.parent.Rotate(new Vector3(axisY, axisX, 0) * Rigid(), Space.World);
                if (!Input.GetMouseButton(0))
                {

                    onDrag = false;
                    // While the button is up, a further half-axis rotation is added each frame,
                    // until the axes are zeroed.
                    transform.parent.Rotate(new Vector3(axisY, axisX, 0) * 0.5f, Space.World);

                }
            }
        }
    }

    private bool IsOpenStarRotate()
    {
        // Rotation is blocked whenever any UI form is on UIManager's stack.
        return manualSwitch && UIManager.GetInstance().ShowCurrentStackUIFormsCount() == 0;
    }
}

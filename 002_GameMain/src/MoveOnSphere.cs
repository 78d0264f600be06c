using UnityEngine;

/// <summary>
/// Moves its object along the surface of the sphere it stands on: it circles the parent's centre
/// (the planet) about the parent's up axis at m_speed degrees per second, keeping its distance.
/// </summary>
public class MoveOnSphere : MonoBehaviour
{
    public float m_speed = 10f;

    void Update()
    {
        Transform planet = transform.parent;
        if (planet == null)
        {
            return;
        }
        Quaternion step = Quaternion.AngleAxis(m_speed * Time.deltaTime, planet.up);
        transform.position = planet.position + step * (transform.position - planet.position);
        transform.rotation = step * transform.rotation;
    }
}

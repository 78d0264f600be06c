// Stand-in for Unity's Animator: no state machine runs; triggers and speed are taken and nothing plays.
namespace UnityEngine
{
    /// <summary>Takes what the code asks of the animation state machine.</summary>
    public class Animator : Behaviour
    {
        [SerializeField]
        private float m_Speed = 1f;

        public float speed
        {
            get { return m_Speed; }
            set
            {
                m_Speed = value;
            }
        }

        public void SetTrigger(string name)
        {
        }
    }
}

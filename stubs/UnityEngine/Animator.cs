// Stands in for the Unity engine: UnityEngine.Animator; no animation runs, only its speed is kept.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }
    }
}

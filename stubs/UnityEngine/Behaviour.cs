// Stands in for the Unity engine: UnityEngine.Behaviour, a component that can be switched off.
// Switching a MonoBehaviour on calls its OnEnable when its object is active.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (!ReferenceEquals(gameObjectCore, null))
                    LifeCycle.Refresh(gameObjectCore);
            }
        }
    }
}

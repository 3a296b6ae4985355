// Stand-in for the Cinemachine package (not available here): a virtual camera that follows, a confiner and a brain updated by hand.
using UnityEngine;

namespace Cinemachine
{
    [System.Serializable]
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int m_Priority = 10;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5f };
        Transform _follow;
        Vector3 _followOffset;

        // The camera keeps the offset to its target that it had when the target was set.
        public Transform Follow
        {
            get => _follow;
            set
            {
                _follow = value;
                if (value != null) _followOffset = transform.position - value.position;
            }
        }

        // Places the camera on its target, then lets a confiner on the same object pull it into its volume.
        internal void UpdateCameraState(float deltaTime)
        {
            var confiner = GetComponent<CinemachineConfiner>();
            bool confined = confiner != null && confiner.enabled && confiner.m_BoundingVolume != null;
            var position = _follow != null ? _follow.position + _followOffset : transform.position - (confined ? confiner.m_PreviousDisplacement : Vector3.zero);
            if (confined) position += confiner.Displacement(position, deltaTime);
            transform.position = position;
        }
    }

    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider m_BoundingVolume;
        public float m_Damping;
        internal Vector3 m_PreviousDisplacement;

        // The move that brings the point into the volume; with damping it is reached over time.
        internal Vector3 Displacement(Vector3 position, float deltaTime)
        {
            var displacement = m_BoundingVolume.ClosestPoint(position) - position;
            if (m_Damping > 0 && deltaTime >= 0)
                displacement = m_PreviousDisplacement + (displacement - m_PreviousDisplacement) * (1 - Mathf.Exp(-4.6f * deltaTime / m_Damping));
            return m_PreviousDisplacement = displacement;
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        // Moves the live camera (highest priority, enabled) and puts this camera where it is, with its lens.
        public void ManualUpdate()
        {
            CinemachineVirtualCamera live = null;
            foreach (var vcam in FindObjectsOfType<CinemachineVirtualCamera>())
                if (vcam.enabled && (live == null || vcam.m_Priority > live.m_Priority))
                    live = vcam;
            if (live == null) return;
            live.UpdateCameraState(Time.deltaTime);
            transform.position = live.transform.position;
            transform.rotation = live.transform.rotation;
            var cam = GetComponent<Camera>();
            if (cam != null) cam.orthographicSize = live.m_Lens.OrthographicSize;
        }
    }
}

// Stand-in for the Unity engine (not a rebuild): the transform hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        /// <summary>Kept as the quaternion of the Euler angles as they were set, so its sign is Unity's.</summary>
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (m_Parent == null ? point : m_Parent.InverseTransformPoint(point)) - localPosition;
            return Vector3.Scale(Inverse(localScale), Quaternion.Inverse(localRotation) * p);
        }

        static Vector3 Inverse(Vector3 s) { return new Vector3(1f / s.x, 1f / s.y, 1f / s.z); }

        public Transform parent { get { return m_Parent; } }

        /// <summary>As in Unity, the world position, rotation and scale stay.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            position = pos;
            rotation = rot;
            localScale = parent == null ? scale : Vector3.Scale(scale, Inverse(parent.lossyScale));
            Engine.Sync(gameObject);
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>A direct child by name, or a path of names split by '/'.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.m_Children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        /// <summary>
        /// Root transforms give 0 here, while Unity gives their index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // Root transforms are not reordered in this stub, whereas Unity reorders them among
            // the scene's roots.
            if (m_Parent == null) return;
            List<Transform> siblings = m_Parent.m_Children;
            siblings.Remove(this);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), this);
        }

        /// <summary>
        /// Walks a copy of the children, while Unity reads each child by index as it goes, so
        /// adding or removing children mid-loop behaves differently.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        /// <summary>This object and all below it, parents first.</summary>
        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return gameObject;
            foreach (Transform child in m_Children.ToArray())
                foreach (GameObject go in child.Hierarchy())
                    yield return go;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Sets sizeDelta straight to size and ignores the anchors; Unity matches this only
            // when both anchors on that axis coincide.
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }
}

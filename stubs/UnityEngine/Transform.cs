// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy and positions (a world
// position is the parent's position plus the local one; no rotation or scale enters the sum).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            SetParentSilently(p);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) EngineHost.ActivationChanged(gameObject, !was);
        }

        internal void SetParentSilently(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                if (t == other) return true;
            return false;
        }

        public void Translate(Vector3 translation) { localPosition += translation; }

        // AddComponent<RectTransform> puts a RectTransform in the Transform's place.
        internal RectTransform ToRect()
        {
            var rt = new RectTransform { gameObject = gameObject, localPosition = localPosition, localScale = localScale };
            rt.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rt;
            rt.children = children;
            foreach (Transform c in children) c.parentTransform = rt;
            gameObject.components[gameObject.components.IndexOf(this)] = rt;
            gameObject.transform = rt;
            destroyed = true;
            return rt;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        /// <summary>
        /// The stub reads and writes localPosition's x and y whatever the anchors and pivot are; in
        /// Unity anchoredPosition is the pivot's offset from the anchor reference point, so the two
        /// agree only in some layouts.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }

        internal void CopyRectTo(RectTransform to)
        {
            to.pivot = pivot; to.anchorMin = anchorMin; to.anchorMax = anchorMax; to.sizeDelta = sizeDelta;
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform. No rotation enters
// position maths; a world position read back equals the one written.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Models a transform tree through parent links and ordered child lists. A world position is
    /// the parent's world position plus the local position times the parent's lossy scale. The
    /// exact value last written comes back unchanged while the local position and the parent's
    /// position and scale stay the same. RectTransform builds its size, pivot, rect and corners on
    /// this maths.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local, scale = Vector3.one, euler;
        // the last world position written, kept while the local position and the parent stay
        Vector3 worldSet, worldLocal, worldParent, worldParentScale;
        bool worldValid;

        internal void CopyFrom(Transform t)
        {
            local = t.local; scale = t.scale; euler = t.euler;
            parentTr = t.parentTr;
            if (parentTr != null) parentTr.children[parentTr.children.IndexOf(t)] = this;
            children.AddRange(t.children);
            foreach (Transform c in children) c.parentTr = this;
        }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
        public Transform root { get { return parentTr == null ? this : parentTr.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
        public void SetAsLastSibling()
        {
            if (parentTr == null) return;
            parentTr.children.Remove(this);
            parentTr.children.Add(this);
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                Vector3 ps = ParentScale();
                scale = new Vector3(ws.x / ps.x, ws.y / ps.y, ws.z / ps.z);
                position = world;
            }
            StandIn.Engine.ActiveChanged(gameObject, wasActive);
        }

        Vector3 ParentPosition() { return parentTr == null ? Vector3.zero : parentTr.position; }
        Vector3 ParentScale() { return parentTr == null ? Vector3.one : parentTr.lossyScale; }
        static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }

        public Vector3 localPosition { get { return local; } set { local = value; worldValid = false; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 lossyScale
        {
            get { Vector3 p = ParentScale(); return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z); }
        }
        public Vector3 position
        {
            get
            {
                Vector3 pp = ParentPosition(), ps = ParentScale();
                if (worldValid && Same(worldLocal, local) && Same(worldParent, pp) && Same(worldParentScale, ps)) return worldSet;
                return new Vector3(pp.x + local.x * ps.x, pp.y + local.y * ps.y, pp.z + local.z * ps.z);
            }
            set
            {
                Vector3 pp = ParentPosition(), ps = ParentScale();
                local = new Vector3((value.x - pp.x) / ps.x, (value.y - pp.y) / ps.y, (value.z - pp.z) / ps.z);
                worldSet = value; worldLocal = local; worldParent = pp; worldParentScale = ps; worldValid = true;
            }
        }
        public Vector3 localEulerAngles { get { return euler; } set { euler = value; } }
        public Quaternion localRotation { get { return Quaternion.Euler(euler.x, euler.y, euler.z); } set { euler = value.eulerAngles; } }
        public void Translate(Vector3 translation) { position = position + translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { euler = euler + eulers; }
        /// <summary>
        /// This matches only direct children, by exact name. Unity's Transform.Find also follows a
        /// path such as a/b through nested children.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform c in children) if (c.name == n) return c;
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
        // Zero offsets make the rect fill its parent (the stretched anchors of the scripts' panels).
        public Vector2 offsetMin { get { return Vector2.zero; } set { Stretch(); } }
        public Vector2 offsetMax { get { return Vector2.zero; } set { Stretch(); } }
        void Stretch()
        {
            RectTransform p = parent as RectTransform;
            if (p != null) sizeDelta = p.sizeDelta;
            localPosition = Vector3.zero;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.x, r.y, 0);
            corners[1] = new Vector3(r.x, r.y + r.height, 0);
            corners[2] = new Vector3(r.x + r.width, r.y + r.height, 0);
            corners[3] = new Vector3(r.x + r.width, r.y, 0);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            Vector3 p = position, s = lossyScale;
            for (int i = 0; i < 4; i++)
                corners[i] = new Vector3(p.x + corners[i].x * s.x, p.y + corners[i].y * s.y, p.z);
        }
    }
}

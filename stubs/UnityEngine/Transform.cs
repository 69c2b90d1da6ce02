// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTr;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 localPos;
        [NonSerialized] Quaternion localRot = Quaternion.identity;
        [NonSerialized] Vector3 localScl = Vector3.one;

        public bool hasChanged { get; set; }

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTr != null) t = t.parentTr;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = go.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = parentTr != null ? parentTr.lossyScale : Vector3.one;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive) go.Activate();
            else if (wasActive && !nowActive) go.Deactivate();
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal void SetParentRaw(Transform p)
        {
            parentTr?.children.Remove(this);
            parentTr = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.go.isAsset != go.isAsset) go.SetAsset(p.go.isAsset);
            }
        }

        internal void CopyLocalTo(Transform t)
        {
            t.localPos = localPos;
            t.localRot = localRot;
            t.localScl = localScl;
            if (this is RectTransform a && t is RectTransform b) a.CopyRect(b);
        }

        // Replaces this plain Transform with a RectTransform in place, as Unity does for UI objects.
        internal RectTransform BecomeRect()
        {
            RectTransform r = new RectTransform();
            r.go = go;
            CopyLocalTo(r);
            r.parentTr = parentTr;
            if (parentTr != null) parentTr.children[parentTr.children.IndexOf(this)] = r;
            foreach (Transform c in children) { c.parentTr = r; r.children.Add(c); }
            children.Clear();
            go.components[0] = r;
            return r;
        }

        public int GetSiblingIndex() { return parentTr != null ? parentTr.children.IndexOf(this) : 0; }

        /// <summary>
        /// With no parent this does nothing, and GetSiblingIndex gives 0 for any root; in Unity
        /// root objects have an order among the scene's roots, which these calls read and change.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTr == null) return;
            parentTr.children.Remove(this);
            parentTr.children.Insert(Mathf.Clamp(index, 0, parentTr.children.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentTr)
                if (t == p) return true;
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null, true);
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        /// <summary>
        /// Scale is applied along this transform's own axes before its rotation, unlike Unity's
        /// matrix, which stretches along the parent's axes: for a child at the origin turned 90
        /// degrees about z under an unrotated parent scaled (2, 1, 1), local point (1, 0, 0) lands
        /// 2 units along world y here but 1 unit in Unity.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public Vector3 TransformVector(Vector3 v) { return rotation * Vector3.Scale(lossyScale, v); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Translate(Vector3 t, Space relativeTo)
        {
            position += relativeTo == Space.World ? t : TransformDirection(t);
        }

        public void Translate(Vector3 t, Transform relativeTo)
        {
            position += relativeTo != null ? relativeTo.TransformDirection(t) : t;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public enum Space { World, Self }

    public sealed class RectTransform : Transform
    {
        [NonSerialized] Vector2 size = new Vector2(100, 100);
        [NonSerialized] Vector2 anchorMinV = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 anchorMaxV = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 pivotV = new Vector2(0.5f, 0.5f);

        internal void CopyRect(RectTransform r)
        {
            r.size = size;
            r.anchorMinV = anchorMinV;
            r.anchorMaxV = anchorMaxV;
            r.pivotV = pivotV;
        }

        /// <summary>
        /// Here this is just localPosition's x and y; in Unity it is measured from the anchors'
        /// reference point, so the two agree only when the anchors sit at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        public Vector2 anchorMin { get { return anchorMinV; } set { anchorMinV = value; } }

        public Vector2 anchorMax { get { return anchorMaxV; } set { anchorMaxV = value; } }

        public Vector2 pivot { get { return pivotV; } set { pivotV = value; } }

        // Offsets are kept as the corners relative to the anchors: offsetMin = pos - size*pivot, offsetMax = offsetMin + size.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(size, pivotV); }
            set
            {
                Vector2 max = offsetMax;
                size = max - value;
                anchoredPosition = value + Vector2.Scale(size, pivotV);
            }
        }

        public Vector2 offsetMax
        {
            get { return offsetMin + size; }
            set
            {
                Vector2 min = offsetMin;
                size = value - min;
                anchoredPosition = min + Vector2.Scale(size, pivotV);
            }
        }

        /// <summary>
        /// Width and height are sizeDelta alone; in Unity they also add the parent's size spanned
        /// by the anchors, so anchors (0,0) to (1,1) with sizeDelta 0 fill the parent there but
        /// give a 0 by 0 rect here.
        /// </summary>
        public Rect rect { get { return new Rect(-size.x * pivotV.x, -size.y * pivotV.y, size.x, size.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float s)
        {
            if (axis == Axis.Horizontal) size.x = s;
            else size.y = s;
        }

        /// <summary>
        /// Edge and inset are ignored and only the size changes; Unity also moves the anchors to
        /// that edge and places the rect inset from it.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float s)
        {
            if (edge == Edge.Left || edge == Edge.Right) size.x = s;
            else size.y = s;
        }

        public enum Axis { Horizontal, Vertical }

        public enum Edge { Left, Right, Top, Bottom }
    }
}

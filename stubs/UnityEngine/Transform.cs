// Stand-in for the Unity engine's Transform and RectTransform: parent/child hierarchy, Find by path, and
// positions kept as plain numbers (world position = parent's position + scaled local position; no rotation math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position
        {
            get => parent == null ? local : parent.position + Vector3.Scale(parent.lossyScale, local);
            set => local = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRot : Quaternion.Euler(parent.rotation.eulerAngles + localRot.eulerAngles);
            set => localRot = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// These axes are always the fixed world axes and ignore the object's rotation, unlike
        /// Unity, where they turn with it.
        /// </summary>
        public Vector3 right => Vector3.right;
        public Vector3 up => Vector3.up;
        public Vector3 forward => Vector3.forward;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            var world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (!go.isAsset) Engine.roots.Add(go);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(go, wasActive);
        }

        public Transform root { get { var t = this; while (t.parent != null) t = t.parent; return t; } }
        public int childCount => children.Count;
        /// <summary>The child at that index; on a placeholder object the missing children up to it are made as
        /// placeholders named by their index (the prefab would have had them).</summary>
        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && index >= children.Count) Engine.NewPlaceholder(children.Count.ToString(), this);
            return children[index];
        }
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);
        /// <summary>
        /// On a root object this returns without reordering, unlike Unity, which reorders the
        /// scene's root objects; GetSiblingIndex likewise gives 0 for every root.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            var list = parent.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parent) if (t == p) return true;
            return false;
        }
        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null);
        }

        /// <summary>The child at that path ("a/b/c"; "name#2" is the third child of that name). On a placeholder object a
        /// missing child is made as a placeholder.</summary>
        public Transform Find(string path)
        {
            var found = FindExisting(path);
            if (found != null || !gameObject.placeholder) return found;
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.FindExisting(part) ?? Engine.NewPlaceholder(part, t).transform;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        internal Transform FindExisting(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.parent; if (t == null) return null; continue; }
                var name = part;
                var index = 0;
                var hash = part.LastIndexOf('#');
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index)) name = part.Substring(0, hash);
                else index = 0;
                Transform next = null;
                foreach (var c in t.children)
                    if (c.gameObject.name == name && !c.destroyed && index-- == 0) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation) => localPosition += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        /// <summary>
        /// The space argument is ignored and the move is always in world space, unlike Unity, where
        /// Space.Self turns the move by the object's rotation.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        /// <summary>
        /// The space argument is ignored; Unity rotates about world axes for Space.World.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => Rotate(eulers);
        /// <summary>
        /// Unity turns the object by the angle about the given axis; here the axis scaled by the
        /// angle is added to the Euler angles, which only matches for a single principal axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
        /// <summary>
        /// Empty body: the object is not turned, unlike Unity.
        /// </summary>
        public void LookAt(Transform target) { }
        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Vector3.Unscale(p - position, lossyScale);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The offsets are plain stored values and are not tied to sizeDelta, the anchors or
        /// anchoredPosition, unlike Unity.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// The size is always sizeDelta and ignores the anchors, unlike Unity, where stretched
        /// anchors add the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        /// <summary>
        /// The inset is ignored and neither the anchors nor the position change, unlike Unity,
        /// which anchors the rectangle to that edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) =>
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        /// <summary>
        /// The corners ignore rotation and scale, unlike Unity.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect; var p = position;
            corners[0] = p + new Vector3(r.xMin, r.yMin); corners[1] = p + new Vector3(r.xMin, r.yMax);
            corners[2] = p + new Vector3(r.xMax, r.yMax); corners[3] = p + new Vector3(r.xMax, r.yMin);
        }
    }
}

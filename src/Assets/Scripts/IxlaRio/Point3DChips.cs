/*
 * Keeps one player's chip count and draws it as 3D stacks of chip meshes, with an optional UI
 * amount label and a CHECK/FOLD caption. Every redraw asks the controller's CalcChipsHeaps to
 * split an amount into heaps of meshes. BuildChips then reuses, creates or hides MeshFilter
 * objects per heap, and caches each chip's local position so a stack keeps the same scatter across
 * redraws. A flight lowers the stored count first, then a coroutine builds a separate set of chip
 * objects for the flown amount and tweens them to target points with DOTween. On finish or stop it
 * destroys those copies, redraws, and fires the callback once. Init or Initialize must run before
 * anything else, since they create every list and store the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace IxlaRio
{
    sealed class Point3DChips : MonoBehaviour {
        [SerializeField]
        bool m_IsNeedMessy;                                    //是否需要随机
        [SerializeField]
        GameObject m_ChipsPrefab;                              //筹码预设体，所有筹码从此处生成
        //筹码收集的偏移量（作用于筹码堆所有筹码）
        [SerializeField]
        Vector3 m_CollectOffset;                               //筹码收集偏移量
        [SerializeField]
        Vector3 m_HeapClipValue = new Vector3(-0.17f, 0, 0);  //筹码堆叠的偏移量
        [SerializeField]
        TextMesh m_CheckAndFoldShowText;                       //飞行筹码堆的头顶显示位置（CHECK\FOLD）
        [SerializeField]
        UnityEngine.UI.Text m_UIChipsText;                     //筹码Text
        [SerializeField]
        GameObject m_UIChipsRootGo;                            //筹码根节点，上面put了背景

        /// <summary>
        /// The flight methods lower this to the remaining amount before the animation starts.
        /// Redraws during and after a flight therefore show only the remainder.
        /// </summary>
        long _curTotalChipsCount;  // 玩家当前筹码数，包括正在飞行的筹码
        /// <summary>
        /// Overwritten as an out value by each RefreshChips call through CalcChipsHeaps.
        /// </summary>
        long[] _chipsValAry; //各类筹码的对应值
        /// <summary>
        /// Set to the last heap index after a draw, -1 when nothing is drawn, and 0 by Init and
        /// Clear.
        /// </summary>
        int _topGoIndex;     //最顶层筹码片的索引
        Point3DController _3DCtr;            // 主控制脚本
        /// <summary>
        /// The outer index is the heap and the inner index is the chip's height in it. Init seeds
        /// heap 0 with the MeshFilters found under this object.
        /// </summary>
        List<List<MeshFilter>> _chipsGoLst;  // 3D模型（筹码）
        /// <summary>
        /// Built for each flight by FlyChipsCoroutine through BuildChips, and destroyed again by
        /// DestroyFlyChips.
        /// </summary>
        List<List<MeshFilter>> _chipsGoForFlyLst; // 用于飞行效果的筹码（和_chipsGoLst内容相同，但是用了新的GameObject）
        /// <summary>
        /// Cached local positions indexed like the chip lists. BuildChips writes here for both the
        /// resting and the flying list, so flown chips start from the resting stack's spots. Clear
        /// replaces the list so the next draw makes fresh positions.
        /// </summary>
        List<List<Vector3>> _chipsPstLst;    // 筹码位置
        /// <summary>
        /// Indexed by heap number in FlyChipsCoroutine, so it needs at least as many entries as the
        /// flown amount has heaps.
        /// </summary>
        Vector3[] _flyTargetPst;             // 筹码飞行目标点

        float _flyCacheTime = 0.1f;  // 收集结果后的等待时间
        float _flyTime1 = 0.3f;      // 初次收集飞行时间
        float _flyTime2 = 0.5f;      // 第二次飞行时间
        float _flyDelay = 0.2f;      // 各个筹码飞行的延迟时间间隔

        Coroutine _flyCor;                  //飞行协程
        List<Tweener> _flyTweenerLst;       //动画
        /// <summary>
        /// Stored only for animated flights. Each place that invokes it sets it to null right
        /// after, so it fires at most once per flight.
        /// </summary>
        CallBack _callback;

        /// <summary>
        /// The flag is true when the call comes from the flight path, whether finished or stopped,
        /// and false when no animation was played.
        /// </summary>
        internal delegate void CallBack(bool flew);


        /// <summary>
        /// 当前总筹码量
        /// </summary>
        /// <returns></returns>
        internal long GetTotalChips() {
            return _curTotalChipsCount;
        }

        /// <summary>
        /// 运筹，而且不飞行
        /// </summary>
        /// <param name="count"></param>
        internal void AddWinChips(long count) {
            // Negative amounts are ignored; zero still redraws and clears the caption.
            if (count < 0) {
                return;
            }
            _curTotalChipsCount += count;
            RefreshChips(_curTotalChipsCount);
            ShowActionText(EnChipOpType.NONE);
        }

        /// <summary>
        /// 显示筹码堆
        /// </summary>
        /// <param name="action"></param>
        /// <param name="count"></param>
        internal void SetChipsHeap(EnChipOpType action, long count) {
            // Sets an absolute count, unlike AddWinChips, which adds to the current one.
            ShowActionText(action);
            _curTotalChipsCount = count;
            RefreshChips(count);
        }


        //显示筹码
        private void RefreshChips(long count) {
            // The label is hidden for a count of zero, so no background with "0" is shown.
            if (m_UIChipsText != null && m_UIChipsRootGo != null) {
                if (count == 0) {
                    m_UIChipsRootGo.SetActive(false);
                }
                else {
                    m_UIChipsRootGo.SetActive(true);
                    m_UIChipsText.text = NumberFormat.CoinFormat(count);
                }
            }
            Mesh[][] chipsMeshAry = null;
            // Returns the number of heaps and fills one mesh array per heap.
            int heapCount = _3DCtr.CalcChipsHeaps(count, out _chipsValAry, out chipsMeshAry);
            // With no heaps, every resting chip is hidden and the cached positions are dropped, so
            // the next non-empty draw lays out newly jittered positions.
            if (heapCount <= 0) {
                _chipsGoLst.ForEach(list => { list.ForEach(chip => { chip.gameObject.SetActive(false); }); });
                _chipsPstLst.Clear();
                _topGoIndex = -1;
                return;
            }
            BuildChips(chipsMeshAry, _chipsGoLst);
            _topGoIndex = chipsMeshAry.Length - 1;
        }


        /// <summary>
        /// Brings a list of MeshFilters in line with a jagged mesh array: heap c ends with exactly
        /// meshes[c].Length active chips. Missing chips are instantiated and extra ones are hidden,
        /// not destroyed, so later draws can reuse them.
        /// </summary>
        private void BuildChips(Mesh[][] meshes, List<List<MeshFilter>> filters) {
            if (meshes == null) { return; }
            if (filters == null) { filters = new List<List<MeshFilter>>(); }
            for (int c = 0; c < meshes.Length; c++) {
                // 生成筹码
                if (filters.Count <= c) {
                    filters.Add(new List<MeshFilter>());
                }
                if (meshes[c].Length > filters[c].Count) {
                    for (int d = filters[c].Count; d < meshes[c].Length; d++) {
                        filters[c].Add(CreateChip());  // 创建筹码
                    }
                }
                else {
                    for (int e = meshes[c].Length; e < filters[c].Count; e++) {
                        if (filters[c][e] != null) {
                            filters[c][e].gameObject.SetActive(false);  //隐藏多余的筹码
                        }
                    }
                }
                //添加筹码的位置
                if (_chipsPstLst.Count <= c) {
                    _chipsPstLst.Add(new List<Vector3>());
                }
                //删掉多余的筹码的位置
                else if (_chipsPstLst[c].Count > meshes[c].Length) {
                    _chipsPstLst[c].RemoveRange(meshes[c].Length, _chipsPstLst[c].Count - meshes[c].Length);
                }
                //设置筹码位置
                for (int f = 0; f < meshes[c].Length; f++) {
                    if (_chipsPstLst[c].Count <= f) {
                        // New spot from the stack step and heap step; e.g. messiness off,
                        // m_CollectOffset (0, 0.02, 0), default heap step: chip 3 of heap 1 lands
                        // at (-0.17, 0.06, 0).
                        filters[c][f].transform.localPosition = chipJitter(1) * f + m_HeapClipValue * c;
                        _chipsPstLst[c].Add(filters[c][f].transform.localPosition);
                    }
                    else {
                        filters[c][f].transform.localPosition = _chipsPstLst[c][f];
                    }
                    filters[c][f].gameObject.SetActive(true);
                    // The mesh is reassigned on every draw, so a reused object can show a
                    // different chip than it did before.
                    filters[c][f].mesh = meshes[c][f];
                    // Names follow heap-chip, e.g. "1-3" for chip 3 of heap 1.
                    filters[c][f].name = c + "-" + f;
                }
            }
            // Whole heaps past the new heap count are hidden and kept for reuse.
            for (int g = meshes.Length; g < filters.Count; g++) {
                filters[g].ForEach(chip => { if (chip != null) { chip.gameObject.SetActive(false); } });  //隐藏多余的筹码堆
            }
        }


        private MeshFilter CreateChip() {
            // The clone is parented beside the prefab, so its local position shares the prefab's
            // frame; its transform is then reset before BuildChips places it.
            GameObject go = Instantiate(m_ChipsPrefab, m_ChipsPrefab.transform.parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<MeshFilter>();
        }


        /// <summary>
        /// 计算偏移量
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private Vector3 chipJitter(float range = 1) {
            // Vector3 is a struct, so scaling this copy leaves the serialized offset unchanged. Z
            // is never randomized.
            Vector3 offset = m_CollectOffset;
            if (m_IsNeedMessy) {
                offset.x *= Random.Range(-range, range);
                offset.y *= Random.Range(-range, range);
            }
            return offset;
        }


        internal UnityEngine.Vector3 GetChipsPosition() {
            // Requires heap 0 to hold at least one chip, as filled by Init from the child
            // MeshFilters.
            return _chipsGoLst[0][0].gameObject.transform.position;
        }

        internal void FlyAllChips(bool isFly, UnityEngine.Vector3[] targets, CallBack callback) {
            // With nothing on the table it resets state and reports false at once, without storing
            // the targets.
            if (_curTotalChipsCount <= 0) {
                ShowActionText(EnChipOpType.NONE);
                Clear();
                if (callback != null) { callback(false); }
                return; }
            _flyTargetPst = targets;
            long n = _curTotalChipsCount;
            // The count is zeroed before the coroutine starts, so the coroutine's redraw shows an
            // empty resting stack while the flying copies carry the amount.
            _curTotalChipsCount = 0;
            if (isFly) {
                _callback = callback;
                // A running flight is halted; the new coroutine destroys its leftover chips and
                // tweens before building its own.
                if (_flyCor != null) {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(FlyChipsCoroutine(n));
            }
            else {
                // The non-animated path empties the stack immediately and reports false.
                RefreshChips(0);
                if (callback != null) { callback(false); }
            }
        }

        private void ShowActionText(EnChipOpType action) {
            if (m_CheckAndFoldShowText != null) {
                // Only FOLD and CHECK show a caption; blinds, calls and every other action clear
                // it.
                switch (action) {
                    case EnChipOpType.MIN_BLIND:
                    case EnChipOpType.BIG_BLIND:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case EnChipOpType.CALL:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                    case EnChipOpType.FOLD:
                        m_CheckAndFoldShowText.text = "FOLD";
                        break;
                    case EnChipOpType.CHECK:
                        m_CheckAndFoldShowText.text = "CHECK";
                        break;
                    default:
                        m_CheckAndFoldShowText.text = string.Empty;
                        break;
                }
            }
        }

        internal UnityEngine.Vector3 GetChipsWorldPosition() {
            return _chipsGoLst[0][0].gameObject.transform.position;
        }

        
        /// <summary>
        /// 隐藏筹码堆
        /// </summary>
        internal void Hide() {
            // Deactivating the GameObject also stops coroutines Unity was running on it, including
            // a flight in progress.
            gameObject.SetActive(false);
            if (m_UIChipsRootGo != null) {
                m_UIChipsRootGo.SetActive(false);
            }
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }


        /// <summary>
        /// 隐藏筹码堆
        /// </summary>
        internal void HideChips() {
            // Performs the same steps as Hide.
            gameObject.SetActive(false);
            if (m_UIChipsRootGo != null) {
                m_UIChipsRootGo.SetActive(false);
            }
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }


        /// <summary>
        /// Allocates every list and stores the controller used by each redraw, so this must precede
        /// all other calls. GetComponentsInChildren without the inactive flag collects only active
        /// MeshFilters, including one on this object.
        /// </summary>
        internal void Init(Point3DController controller) {
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            _3DCtr = controller;
            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            MeshFilter[] filters = gameObject.GetComponentsInChildren<MeshFilter>();
            _chipsGoLst.Add(new List<MeshFilter>(filters));
        }


        //外部接口：显示筹码堆
        internal void Show() {
            // Only re-enables the object and label; it does not redraw, so whatever stack was last
            // built appears.
            gameObject.SetActive(true);
            if (m_UIChipsRootGo != null) {
                m_UIChipsRootGo.SetActive(true);
            }
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }

        //外部接口：显示筹码堆
        internal void ShowHeap() {
            // Performs the same steps as Show.
            gameObject.SetActive(true);
            if (m_UIChipsRootGo != null) {
                m_UIChipsRootGo.SetActive(true);
            }
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
        }

        //外部接口：收花
        internal void Clear() {
            // StopFly runs while the count still holds its old value, so it redraws and fires any
            // pending callback with true before the reset.
            StopFly();
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            // A fresh position cache makes the next non-empty draw jitter every chip anew.
            _chipsPstLst = new List<List<Vector3>>();
            RefreshChips(0);
        }

        //外部接口：显示筹码堆
        internal void ShowChipsHeap(EnChipOpType action, long count) {
            ShowActionText(action);
            _curTotalChipsCount = count;
            RefreshChips(count);
        }

        //外部接口：增加筹码
        internal void AddChips(long count) {
            // Performs the same steps as AddWinChips.
            if (count < 0) {
                return;
            }
            _curTotalChipsCount += count;
            RefreshChips(_curTotalChipsCount);
            ShowActionText(EnChipOpType.NONE);
        }


        //外部接口：飞筹码
        internal bool FlyChips(long remain, bool isFly, Vector3[] targets, CallBack callback) {//飞行效果
            // remain is what stays on the table, e.g. 500 held with remain 200 flies 300. A
            // negative remain makes n exceed the count and a remain above the count makes n
            // negative; both return false with nothing changed.
            long n = _curTotalChipsCount - remain;
            if (n < 0 || n > _curTotalChipsCount) { return false; }
            _curTotalChipsCount = remain;
            _flyTargetPst = targets;
            long[] chipsValAry = null;
            Mesh[][] chipsMeshAry = null;
            int heapCount = _3DCtr.CalcChipsHeaps(n, out chipsValAry, out chipsMeshAry);
            if (isFly) {
                _callback = callback;
                if (_flyCor != null) { StopCoroutine(_flyCor); }
                _flyCor = StartCoroutine(FlyChipsCoroutine(n));
            }
            else {
                // The non-animated path redraws the remainder and reports false.
                RefreshChips(_curTotalChipsCount);
                if (callback != null) { callback(false); }
            }
            return true;
        }


        //显示筹码--外部
        internal UnityEngine.Vector3[] GetFlyTargets(int count) {//外部调用
            // An empty request or a missing heap-0 chip yields a single zero vector, not an empty
            // array.
            if (count <= 0 || _chipsGoLst.Count <= 0 || _chipsGoLst[0].Count <= 0) {
                return new Vector3[] { Vector3.zero }; }
            List<Vector3> positions = new List<Vector3>();
            int t = 0;
            Vector3 localPos = Vector3.zero;
            Vector3 worldPos = Vector3.zero;
            int heapCount = Mathf.Min(count, _chipsGoLst.Count);
            // For each existing heap up to count, the last chip in its list is nudged by a jitter,
            // its world position is read, and then it is restored, so the stack itself is left
            // unchanged.
            for (int i = 0; i < heapCount; i++) {
                if (_chipsGoLst[i].Count > 0) {
                    // The last list entry may be a hidden chip, since BuildChips hides extra chips
                    // instead of removing them.
                    t = _chipsGoLst[i].Count - 1;
                    localPos = _chipsGoLst[i][t].transform.localPosition;
                    _chipsGoLst[i][t].transform.localPosition += chipJitter(1);
                    worldPos = _chipsGoLst[i][t].transform.position;
                    positions.Add(worldPos);
                    _chipsGoLst[i][t].transform.localPosition = localPos;
                }
                else {
                    break;
                }
            }
            // Targets beyond the existing heaps come from heap 0's first chip shifted by
            // m_HeapClipValue * i, e.g. one heap and count 3 gives extra targets 0.17 and 0.34
            // along local -X.
            if (positions.Count < count) {
                for (int i = positions.Count; i < count; i++) {
                    localPos = _chipsGoLst[0][0].transform.localPosition + m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.parent.InverseTransformPoint(localPos);
                    localPos = _chipsGoLst[0][0].transform.localPosition;
                    _chipsGoLst[0][0].transform.localPosition += m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.position;
                    positions.Add(worldPos);
                    _chipsGoLst[0][0].transform.localPosition = localPos;
                }
            }
            return positions.ToArray();
        }


        //显示筹码--外部
        internal UnityEngine.Vector3[] GetStackTopPositions(int count) {
            // Performs the same steps as GetFlyTargets.
            if (count <= 0 || _chipsGoLst.Count <= 0 || _chipsGoLst[0].Count <= 0) {
                return new Vector3[] { Vector3.zero };
            }
            List<Vector3> positions = new List<Vector3>();
            int t = 0;
            Vector3 localPos = Vector3.zero;
            Vector3 worldPos = Vector3.zero;
            int heapCount = Mathf.Min(count, _chipsGoLst.Count);
            for (int i = 0; i < heapCount; i++) {
                if (_chipsGoLst[i].Count > 0) {
                    t = _chipsGoLst[i].Count - 1;
                    localPos = _chipsGoLst[i][t].transform.localPosition;
                    _chipsGoLst[i][t].transform.localPosition += chipJitter(1);
                    worldPos = _chipsGoLst[i][t].transform.position;
                    positions.Add(worldPos);
                    _chipsGoLst[i][t].transform.localPosition = localPos;
                }
                else {
                    break;
                }
            }
            if (positions.Count < count) {
                for (int i = positions.Count; i < count; i++) {
                    localPos = _chipsGoLst[0][0].transform.localPosition + m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.parent.InverseTransformPoint(localPos);
                    localPos = _chipsGoLst[0][0].transform.localPosition;
                    _chipsGoLst[0][0].transform.localPosition += m_HeapClipValue * i;
                    worldPos = _chipsGoLst[0][0].transform.position;
                    positions.Add(worldPos);
                    _chipsGoLst[0][0].transform.localPosition = localPos;
                }
            }
            return positions.ToArray();
        }


        /// <summary>
        /// 收集筹码动画的协程
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private IEnumerator FlyChipsCoroutine(long count) {
            // Leftover copies and tweens from an earlier flight are cleared before new ones are
            // built.
            DestroyFlyChips();
            KillFlyTweens();
            // The resting stack keeps its old look for _flyCacheTime before the flown chips are
            // split off.
            yield return new WaitForSeconds(_flyCacheTime);
            GameObject t = null;
            long[] chipsValAry;
            Mesh[][] chipsMeshAry;
            // The flown amount is built into fresh copies, then the resting stack is redrawn at
            // the already lowered count.
            int num = _3DCtr.CalcChipsHeaps(count, out chipsValAry, out chipsMeshAry);
            BuildChips(chipsMeshAry, _chipsGoForFlyLst);
            RefreshChips(_curTotalChipsCount);
            if (_chipsGoForFlyLst.Count > 0) {
                Vector3 localOffset = _chipsGoLst[0][0].transform.InverseTransformPoint(m_CollectOffset);
                float delayTime = 0;
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++) {
                    // The delay step divides _flyDelay by the heap's chip count, so each heap
                    // launches within _flyDelay; e.g. 4 chips start 0.05 s apart, the last at 0.15
                    // s.
                    delayTime = _flyDelay / _chipsGoForFlyLst[i].Count;
                    // Reversed so the last chip in the list, the top of the stack, leaves first.
                    _chipsGoForFlyLst[i].Reverse();
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++) {
                        t = _chipsGoForFlyLst[i][j].gameObject;
                        // Heap i flies to target i, so the targets must cover every heap of the
                        // flown amount.
                        _flyTweenerLst.Add(MoveChip(t, _flyTargetPst[i], _flyTime2, delayTime * j));
                    }
                }
                // Waits for the latest possible arrival: tween duration plus the full delay
                // window.
                yield return new WaitForSeconds(_flyTime2 + _flyDelay);
            }
            if (_callback != null) {
                _callback(true);
                _callback = null;
            }
            // Removes the arrived copies and redraws; the callback is already null here, so it is
            // not fired again.
            StopFly();
        }


        private void DestroyFlyChips() {
            if (_chipsGoForFlyLst.Count > 0) {
                for (int i = 0; i < _chipsGoForFlyLst.Count; i++) {
                    for (int j = 0; j < _chipsGoForFlyLst[i].Count; j++) {
                        Destroy(_chipsGoForFlyLst[i][j].gameObject);
                    }
                }
                _chipsGoForFlyLst.Clear();
            }
        }


        private void KillFlyTweens() {
            // Kill(false) stops the tweens where they are, without snapping them to their end
            // points.
            _flyTweenerLst.ForEach(tweener => { tweener.Kill(false); });
            _flyTweenerLst.Clear();
        }


        /// <summary>
        /// Can be called mid-flight: chips vanish wherever they are, the remainder is redrawn, and
        /// a pending callback receives true.
        /// </summary>
        internal void StopFly() {
            if (_flyCor != null) {
                StopCoroutine(_flyCor);
                _flyCor = null;
            }
            KillFlyTweens();
            DestroyFlyChips();
            RefreshChips(_curTotalChipsCount);
            if (_callback != null) {
                _callback(true);
                _callback = null;
            }
        }


        private Tweener MoveChip(GameObject chip, Vector3 target, float duration, float delay = 0) {
            // DOMove works in world space, which matches the world positions returned by
            // GetFlyTargets. InQuad starts slowly and speeds up toward the target.
            Tweener tweener = chip.transform.DOMove(target, duration).SetEase(Ease.InQuad).SetDelay(delay);
            return tweener;
        }



        /// <summary>
        /// Performs the same steps as Init.
        /// </summary>
        internal void Initialize(Point3DController controller) {
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            _3DCtr = controller;
            _chipsGoLst = new List<List<MeshFilter>>();
            _chipsGoForFlyLst = new List<List<MeshFilter>>();
            _chipsPstLst = new List<List<Vector3>>();
            _flyTweenerLst = new List<Tweener>();
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            MeshFilter[] filters = gameObject.GetComponentsInChildren<MeshFilter>();
            _chipsGoLst.Add(new List<MeshFilter>(filters));
        }


        /// <summary>
        /// 当前总筹码量
        /// </summary>
        /// <returns></returns>
        internal long GetCurrentChips() {
            // Returns the same value as GetTotalChips.
            return _curTotalChipsCount;
        }

        /// <summary>
        /// 外部接口：收花
        /// </summary>
        internal void ClearChips() {
            // Performs the same steps as Clear.
            StopFly();
            _curTotalChipsCount = 0;
            _topGoIndex = 0;
            if (m_CheckAndFoldShowText != null) {
                m_CheckAndFoldShowText.text = string.Empty;
            }
            _chipsPstLst = new List<List<Vector3>>();
            RefreshChips(0);
        }


        /// <summary>
        /// 外部接口：停止飞行
        /// </summary>
        internal void StopFlying() {
            // Performs the same steps as StopFly.
            if (_flyCor != null) {
                StopCoroutine(_flyCor);
                _flyCor = null;
            }
            KillFlyTweens();
            DestroyFlyChips();
            RefreshChips(_curTotalChipsCount);
            if (_callback != null) {
                _callback(true);
                _callback = null;
            }
        }


        /// <summary>
        /// 外部接口：飞筹码
        /// </summary>
        /// <param name="remain"></param>
        /// <param name="isFly"></param>
        /// <param name="targets"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        internal bool FlyOutChips(long remain, bool isFly, Vector3[] targets, CallBack callback) {
            // Performs the same steps as FlyChips, including the range check on remain.
            long n = _curTotalChipsCount - remain;
            if (n < 0 || n > _curTotalChipsCount) { return false; }
            _curTotalChipsCount = remain;
            _flyTargetPst = targets;
            long[] chipsValAry = null;
            Mesh[][] chipsMeshAry = null;
            int heapCount = _3DCtr.CalcChipsHeaps(n, out chipsValAry, out chipsMeshAry);
            if (isFly) {
                _callback = callback;
                if (_flyCor != null) { StopCoroutine(_flyCor); }
                _flyCor = StartCoroutine(FlyChipsCoroutine(n));
            }
            else {
                RefreshChips(_curTotalChipsCount);
                if (callback != null) { callback(false); }
            }
            return true;
        }


        internal void CollectAllChips(bool isFly, Vector3[] targets, CallBack callback) {
            // Performs the same steps as FlyAllChips.
            if (_curTotalChipsCount <= 0) {
                ShowActionText(EnChipOpType.NONE);
                Clear();
                if (callback != null) { callback(false); }
                return;
            }
            _flyTargetPst = targets;
            long n = _curTotalChipsCount;
            _curTotalChipsCount = 0;
            if (isFly) {
                _callback = callback;
                if (_flyCor != null) {
                    StopCoroutine(_flyCor);
                }
                _flyCor = StartCoroutine(FlyChipsCoroutine(n));
            }
            else {
                RefreshChips(0);
                if (callback != null) { callback(false); }
            }
        }
    }
}

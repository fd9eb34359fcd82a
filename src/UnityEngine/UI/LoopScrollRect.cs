/*
 * Recycling scroll list in which only the cells covering the viewport exist. Cells are taken from
 * m_spawnCallBack, filled by m_callBack with their index and handed back through
 * m_despawnCallBack. Every LateUpdate and every drag runs Fill, which lets the subclass's
 * UpdateItems add or remove cells at either end until it reports no change. Clamp then shifts
 * content so neither end leaves a gap, and the process repeats. Set the callbacks and totalCount
 * before calling RefillCells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// 循环列表基类：只保留可见的格子，格子由回调取出和放回。
    /// 视口是本物体的 RectTransform，content 的位置就是滚动偏移（0 = 第一个格子贴着视口起点）。
    /// </summary>
    public abstract class LoopScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public float contentSpacing;
        public int totalCount;
        public bool horizontal = true;

        public LoopScrollManager.LoopScrollCallBack m_callBack;
        public LoopScrollManager.DespawnCallBack m_despawnCallBack;
        public LoopScrollManager.SpawnCallBack m_spawnCallBack;
        public LoopScrollManager.MoveDirCallback m_moveCallback;

        protected float threshold;
        protected int directionSign;

        //显示中的格子下标：[startIndex, endIndex)
        protected int startIndex;
        protected int endIndex;

        /// <summary>
        /// cells[i] shows item startIndex + i, and endPos - startPos equals the sum of their sizes.
        /// </summary>
        private readonly List<RectTransform> cells = new List<RectTransform>();
        //格子在 content 里的起止位置
        private float startPos;
        private float endPos;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected override void Awake()
        {
            base.Awake();
            if (content == null)
                content = Extensions.FindChild(gameObject, "Content").transform as RectTransform;
        }

        private void LateUpdate()
        {
            Fill();
        }

        #region 格子增删

        protected float NewItemAtEnd()
        {
            // Returning 0 tells UpdateItems that nothing changed, either because the list end is
            // reached or because no object was spawned.
            if (endIndex >= totalCount)
                return 0;
            RectTransform item = Spawn();
            if (item == null)
                return 0;
            float size = GetSize(item);
            // The cell is placed at the old end before endPos grows: with endPos 200 and size 100
            // the cell sits at 200 and endPos becomes 300, and as endIndex goes from 5 to 6 the
            // callback gets index 5.
            Place(item, endPos);
            endPos += size;
            cells.Add(item);
            endIndex++;
            m_callBack(item.gameObject, endIndex - 1);
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (cells.Count == 0)
                return 0;
            RectTransform item = cells[cells.Count - 1];
            float size = GetSize(item);
            endPos -= size;
            cells.RemoveAt(cells.Count - 1);
            endIndex--;
            // The index passed is the removed cell's own, because endIndex has already been
            // lowered.
            Despawn(item, endIndex);
            return size;
        }

        protected float NewItemAtStart()
        {
            if (startIndex <= 0)
                return 0;
            RectTransform item = Spawn();
            if (item == null)
                return 0;
            if (cells.Count > 0)
                item.SetSiblingIndex(cells[0].GetSiblingIndex());
            float size = GetSize(item);
            startPos -= size;
            Place(item, startPos);
            cells.Insert(0, item);
            startIndex--;
            m_callBack(item.gameObject, startIndex);
            return size;
        }

        protected float DeleteItemAtStart()
        {
            if (cells.Count == 0)
                return 0;
            RectTransform item = cells[0];
            float size = GetSize(item);
            startPos += size;
            cells.RemoveAt(0);
            startIndex++;
            Despawn(item, startIndex - 1);
            return size;
        }

        private RectTransform Spawn()
        {
            // Nothing is added when there is no spawn callback or when it returns null.
            GameObject go = m_spawnCallBack != null ? m_spawnCallBack() : null;
            if (go == null)
                return null;
            RectTransform item = (RectTransform)go.transform;
            item.SetParent(content, false);
            go.SetActive(true);
            return item;
        }

        private void Despawn(RectTransform item, int index)
        {
            if (m_despawnCallBack != null)
                m_despawnCallBack(item, index);
        }

        //格子放在 content 里 pos 处（增删开头的格子时 content 不动，可见格子不跳）
        private void Place(RectTransform item, float pos)
        {
            Vector2 v = GetVector(-pos);
            item.localPosition = new Vector3(v.x, v.y, 0);
        }

        #endregion

        /// <summary>
        /// 所有格子放回，下标和位置归零
        /// </summary>
        public void ClearCells()
        {
            for (int i = 0; i < cells.Count; i++)
                Despawn(cells[i], startIndex + i);
            cells.Clear();
            startIndex = endIndex = 0;
            startPos = endPos = 0;
            Offset = 0;
        }

        /// <summary>
        /// 从 offset 开始重新填充（立刻生成）
        /// </summary>
        public void RefillCells(int offset = 0)
        {
            ClearCells();
            if (m_callBack == null || totalCount <= 0)
                return;
            // Out-of-range offsets are clamped: totalCount 10 with offset 15 starts at index 9.
            startIndex = endIndex = Mathf.Clamp(offset, 0, totalCount - 1);
            Fill();
        }

        /// <summary>
        /// 对显示中的格子重新调用回调
        /// </summary>
        public void RefreshData()
        {
            if (m_callBack == null)
                return;
            // Rebinds the shown cells in place, without spawning or repositioning them.
            for (int i = 0; i < cells.Count; i++)
                m_callBack(cells[i].gameObject, startIndex + i);
        }

        #region 拖动

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Only horizontal lists scroll by drag, and the drag's delta along the axis moves
            // content directly.
            if (!horizontal || m_callBack == null || totalCount <= 0)
                return;
            float delta = GetDimension(eventData.delta);
            Offset += delta;
            if (m_moveCallback != null && delta != 0)
                m_moveCallback(delta < 0 ? MoveDirection.Left : MoveDirection.Right);
            Fill();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }

        #endregion

        //补格子、删格子，再把 content 限制在两头之内
        private void Fill()
        {
            if (m_callBack == null || totalCount <= 0)
                return;
            // Clamp can expose new gaps, so filling and clamping repeat, capped at 100 rounds.
            for (int n = 0; n < 100; n++)
            {
                // The view spans [0, ViewSize] and the content spans Offset + startPos to Offset +
                // endPos, both along the same axis.
                while (UpdateItems(Box(0, ViewSize), Box(Offset + startPos, Offset + endPos))) { }
                if (!Clamp())
                    break;
            }
        }

        private bool Clamp()
        {
            float off = Offset, d = 0;
            // Worked case: with ViewSize 500, Offset -800 and endPos 1200, and the last item
            // shown, the end sits at 400, which is under 500, so d = 100 and Offset becomes -700.
            if (endIndex >= totalCount && off + endPos < ViewSize)
                d = ViewSize - off - endPos;
            // The start rule wins: with startPos 0, endPos 300 and Offset 0 the end rule gives d
            // 200, but this step resets d to 0, so a short list stays aligned to the start.
            if (startIndex == 0 && off + startPos + d > 0)
                d = -off - startPos;
            // Shifts under 0.01 count as settled and end Fill's loop.
            if (Mathf.Abs(d) < 0.01f)
                return false;
            Offset = off + d;
            return true;
        }

        private float ViewSize
        {
            get { return GetDimension(((RectTransform)transform).rect.size); }
        }

        private float Offset
        {
            get { Vector3 p = content.localPosition; return GetDimension(new Vector2(p.x, p.y)); }
            set { Vector2 v = GetVector(-value); content.localPosition = new Vector3(v.x, v.y, content.localPosition.z); }
        }

        //视口本地空间里 [a, b] 的范围
        private Bounds Box(float a, float b)
        {
            // The box is always laid along x, using the viewport's height, whatever the
            // orientation.
            return new Bounds(new Vector3((a + b) / 2, 0, 0), new Vector3(b - a, ((RectTransform)transform).rect.height, 0));
        }
    }
}

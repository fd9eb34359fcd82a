/*
 * Checks LoopHorizontalScrollRect cell recycling on a bare engine: a 500-wide viewport of 100-wide
 * cells, a pool that the return callback fills and the provider drains, and a set of shown
 * indexes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LoopScrollRectTest : GameTest
{
    [Fact]
    public void CellsFitViewportRecycleOnDragRefillAtIndexClearGivesAllBack()
    {
        Engine.Start(data);
        var root = new GameObject("LoopScroll");
        ((RectTransform)root.transform).sizeDelta = new Vector2(500, 100);
        new GameObject("Content").transform.SetParent(root.transform, false);
        var scroll = root.AddComponent<LoopHorizontalScrollRect>();

        var shown = new SortedSet<int>();
        var pool = new Stack<GameObject>();
        int made = 0;
        LoopScrollManager.Start(scroll, 20, (item, i) => shown.Add(i), (item, i) => { shown.Remove(i); pool.Push(item.gameObject); }, () =>
        {
            if (pool.Count > 0) return pool.Pop();
            made++;
            var cell = new GameObject("Cell");
            ((RectTransform)cell.transform).sizeDelta = new Vector2(100, 100);
            return cell;
        });
        // One frame lays out the first cells: 500 / 100 gives indexes 0 to 4.
        Engine.Frame();
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, shown);

        scroll.OnDrag(new PointerEventData { delta = new Vector2(-250, 0) });
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, shown);
        // After dragging 250 left, 2 to 7 are shown and 0 and 1 go to the pool, so only one of the
        // three new cells is made: 5 + 1 = 6.
        Assert.Equal(6, made);

        scroll.RefillCells(12);
        Assert.Equal(new[] { 12, 13, 14, 15, 16 }, shown);

        scroll.ClearCells();
        Assert.Empty(shown);
        Assert.Equal(made, pool.Count);
    }
}

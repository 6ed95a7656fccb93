using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// The in-game booster tray: a pool of booster cells (copies of cellPrefab) laid out along the
    /// tray from the scroll position of its ScrollPositionController. A cell showing data index i
    /// sits at cellOffset + (i - position) * cellInterval across the tray (0 = left edge, 1 =
    /// right edge); cells with no data to show are hidden unless the tray loops.
    /// </summary>
    public class ScrollView : MonoBehaviour
    {
        public float cellInterval = 0.2f;
        public float cellOffset = 0.5f;
        public bool loop;

        [SerializeField] RYInGameUI cellPrefab = null;

        readonly List<RYInGameUI> cells = new List<RYInGameUI>();
        List<CellData> cellData = new List<CellData>();
        ScrollViewContext context;
        ScrollPositionController controller;

        ScrollPositionController Controller
        {
            get
            {
                if (controller == null)
                {
                    // The controller sits beside the tray in the scene.
                    controller = GetComponent<ScrollPositionController>() ?? FindObjectOfType<ScrollPositionController>() ?? gameObject.AddComponent<ScrollPositionController>();
                    controller.OnUpdatePosition = UpdatePosition;
                    controller.OnItemSelected = HandleItemSelected;
                }
                return controller;
            }
        }

        /// <summary>
        /// True while the tray is moving, when a change of selection must not act on a booster.
        /// </summary>
        public bool IsScrollingAllowed
        {
            get { return Controller.IsScrolling; }
        }

        /// <summary>
        /// The pooled cells' booster UIs, in pool order; enough cells to fill the tray at
        /// cellInterval.
        /// </summary>
        public List<RYInGameUI> getList()
        {
            if (cells.Count == 0 && cellPrefab != null)
            {
                int count = Mathf.CeilToInt(1f / cellInterval);
                for (int i = 0; i < count; i++)
                    cells.Add(Instantiate(cellPrefab, transform));
            }
            return cells;
        }

        public void UpdateData(List<CellData> data, ScrollViewContext inContext)
        {
            cellData = data;
            context = inContext;
            Controller.SetDataCount(cellData.Count);
            UpdatePosition(Controller.currentScrollPosition);
        }

        /// <summary>
        /// Scrolls the tray to index; the context's selection changes when it gets there.
        /// </summary>
        public void UpdateSelection(int index)
        {
            Controller.ScrollTo(index, 0.35f);
        }

        public void ResetScrollView()
        {
            Controller.SetDataCount(0);
            Controller.UpdatePosition(0f);
        }

        void HandleItemSelected(int index)
        {
            if (context != null)
                context.SelectedIndex = index;
        }

        void UpdatePosition(float position)
        {
            getList();
            int count = cellData.Count;
            // Positions are in tray widths when the tray has no size.
            float width = transform is RectTransform rect && rect.rect.width > 0f ? rect.rect.width : 1f;
            int first = Mathf.CeilToInt(position - cellOffset / cellInterval);
            for (int k = 0; k < cells.Count; k++)
            {
                int index = first + k;
                bool visible = count > 0 && (loop || (index >= 0 && index < count));
                cells[k].gameObject.SetActive(visible);
                if (!visible)
                    continue;
                float across = cellOffset + (index - position) * cellInterval;
                cells[k].transform.localPosition = new Vector3((across - 0.5f) * width, 0f, 0f);
            }
        }
    }
}

using System;

namespace FancyScrollView
{
    /// <summary>
    /// Selection state shared by the booster tray and its owner; a change of SelectedIndex is
    /// reported through OnSelectedIndexChanged.
    /// </summary>
    public class ScrollViewContext
    {
        int selectedIndex;

        public Action<int> OnSelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                if (OnSelectedIndexChanged != null)
                    OnSelectedIndexChanged(selectedIndex);
            }
        }
    }
}

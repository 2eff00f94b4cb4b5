/*
 * Finds the ListBox item under a point given in the list's own coordinates by hit testing and
 * walking up the visual tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WMPlayListEditor.gui.util
{
    public class ListBoxUtil
    {

        public static ListBoxItem GetListBoxItem(ListBox parent, Point position)
        {
            var result = VisualTreeHelper.HitTest(parent, position);
            if (result == null) return null;
            // The walk stops at the first ListBox, so a hit on the list's own chrome returns null
            // rather than an item.
            for (DependencyObject o = result.VisualHit; o != null; o = VisualTreeHelper.GetParent(o))
            {
                if (o is ListBoxItem)
                {
                    return o as ListBoxItem;
                }
                else if (o is ListBox)
                {
                    return null;
                }
            }
            return null;
        }
        public static int GetListBoxItemIndex(ListBox parent, Point position)
        {
            var item = GetListBoxItem(parent, position);
            if (item == null) return -1;
            // Returns -1 when no item is hit; if the same content appears more than once, IndexOf
            // gives the first match.
            return parent.Items.IndexOf(item.Content);
        }
    }
}

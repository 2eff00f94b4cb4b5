/*
 * Overlays an InsertAdornerView on a UI element. The constructor adds the adorner to the element's
 * adorner layer, if the element has one, and Detach removes it again. The view is the adorner's
 * single visual child and is stretched to the size the adorner is arranged at.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WMPlayListEditor.gui
{
    public class ListBoxInsertAdorner : Adorner
    {
        private AdornerLayer _layer;
        private InsertAdornerView _adornerView;

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this._adornerView.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// Any index of 1 or more throws; every lower index returns the view.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (this.VisualChildrenCount <= index)
            {
                throw new IndexOutOfRangeException();
            }
            return this._adornerView;
        }
        public void Detach()
        {
            this._layer.Remove(this);
        }

        public ListBoxInsertAdorner(UIElement parent) : base(parent)
        {
            this._layer = AdornerLayer.GetAdornerLayer(parent);
            this._adornerView = new InsertAdornerView() { Resources = App.Global.StyleResourceDictionary };
            if(this._layer != null)this._layer.Add(this);
        }
    }
}

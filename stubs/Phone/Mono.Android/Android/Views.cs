// Stand-in for Mono.Android (no Android here): Android.Views View and ViewGroup, sized by Layout and drawn onto a recording Canvas.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public LayerType LayerType { get; private set; }

        /// <summary>Places the view; its size becomes right - left by bottom - top.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
        }

        public virtual void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        /// <summary>Records "draw" and the view's type name.</summary>
        public virtual void Draw(Canvas canvas) => canvas.Operations.Add("draw " + GetType().Name);
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        public virtual void AddView(View child) => children.Add(child);

        /// <summary>Draws each child through DrawChild, as Android's dispatchDraw does.</summary>
        public override void Draw(Canvas canvas)
        {
            foreach (var child in children.ToArray())
                DrawChild(canvas, child, Environment.TickCount64);
        }

        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime)
        {
            child.Draw(canvas);
            return false;
        }
    }
}

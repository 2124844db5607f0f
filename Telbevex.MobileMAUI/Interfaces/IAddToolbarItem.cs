/*
 * Declares an event for added toolbar items and read-only appearance values (colors, row height,
 * shadow settings, table width) that implementers supply.
 */
using System;

namespace Telbevex.MobileMAUI.Interfaces
{
    public interface IAddToolbarItem
    {
	    /// <summary>
	    /// Uses plain EventHandler, so subscribers get no details about the added item from the
	    /// event arguments.
	    /// </summary>
	    public event EventHandler ToolbarItemAdded;

        public Microsoft.Maui.Graphics.Color CellBackgroundColor { get; }

        public Microsoft.Maui.Graphics.Color CellTextColor { get; }

        public Microsoft.Maui.Graphics.Color MenuBackgroundColor { get; }

        public float RowHeight { get; }

        public Microsoft.Maui.Graphics.Color ShadowColor { get; }

        public float ShadowOpacity { get; }

        public float ShadowRadius { get; }

        public float ShadowOffsetDimension { get; }
        
        public float TableWidth { get; }
    }
}

/*
 * Converts an EditorView into a RectangleF with the same left, top, width and height values,
 * unscaled.
 */
using System.Drawing;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Models;

public static class EditorViewExtension
{
    public static RectangleF ToNormalizedRectF(this EditorView editorView)
    {
        return new RectangleF(editorView.Left, editorView.Top, editorView.Width, editorView.Height);
    }
}

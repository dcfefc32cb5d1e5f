/*
 * Captures the paint texture's pixels twice, once before a change and once after, reading the
 * canvas through the UndoManager it was given. Both arrays stay null until their capture method
 * has run.
 */
using UnityEngine;

namespace PaintCraft.Canvas
{
    /// <summary>
    /// The paint of the page before and after one change.
    /// </summary>
    public class SnapshotCommand
    {
        private UndoManager undoManager;
        private Color32[] before;
        private Color32[] after;

        public SnapshotCommand(UndoManager undoManager)
        {
            this.undoManager = undoManager;
        }

        public Color32[] Before { get { return before; } }

        public Color32[] After { get { return after; } }

        public void BeforeCommand()
        {
            before = undoManager.Canvas.PaintTexture.GetPixels32();
        }

        public void AfterCommand()
        {
            after = undoManager.Canvas.PaintTexture.GetPixels32();
        }
    }
}

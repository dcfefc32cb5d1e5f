/*
 * Keeps snapshot commands in a list in the order they were added, and gives them the canvas whose
 * paint they read. This class only ever appends to the list.
 */
using System.Collections.Generic;
using PaintCraft.Controllers;

namespace PaintCraft.Canvas
{
    /// <summary>
    /// The history of the page's paint changes, oldest first.
    /// </summary>
    public class UndoManager
    {
        private List<SnapshotCommand> history = new List<SnapshotCommand>();

        public UndoManager(CanvasController canvas)
        {
            Canvas = canvas;
        }

        public CanvasController Canvas { get; private set; }

        public List<SnapshotCommand> History { get { return history; } }

        public void AddNewCommandToHistory(SnapshotCommand command)
        {
            history.Add(command);
        }
    }
}

/*
 * Lays level buttons out in row-major order: each one takes the current position and row/column
 * index, then the column advances, wrapping to a new row after the column count.
 */
using RallaTo.Display;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Controls.PageScroll;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
    class LevelsPageRenderer : PageRendererBase
    {
        private Vector2 _currentPosition = new Vector2();
        private MatrixIndex _index = new MatrixIndex(0, 0);
        private readonly Vector2 _spacing;
        private readonly int _columns;

        public LevelsPageRenderer(Vector2 spacing, int columns)
        {
            _spacing = spacing;
            _columns = columns;
        }

        public void addItem(LevelButton item)
        {
            item.parent = this;
            item.position = _currentPosition;


            item.index = _index;
            _index.j++;
            if (_index.j == _columns)
            {
                _index.j = 0;
                _index.i++;
            }
            // Example: spacing (200, 180) with 4 columns; after the fourth item the index is row
            // 1, column 0, so the next item goes at (0, 180).
            _currentPosition = new Vector2(_spacing.X * _index.j, _spacing.Y * _index.i);
        }
    }
}

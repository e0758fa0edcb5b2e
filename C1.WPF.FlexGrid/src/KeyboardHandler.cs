/*
 * Translates key presses on the grid into selection moves, group expand/collapse and clipboard
 * actions. HandleKeyDown reads the grid's selection and the Ctrl/Shift state, then either toggles
 * a group row, sends a row/column move to the grid's SelectionHandler through the two
 * MoveSelection helpers, or calls the grid's SelectAll, Copy or Paste. What Enter and Tab do comes
 * from the grid's KeyActionEnter and KeyActionTab settings. Keys this class does not act on are
 * left with e.Handled false, so they keep routing to other handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using C1.Util;

namespace C1.WPF.FlexGrid
{
    internal class KeyboardHandler
    {
        /// <summary>
        /// Owning grid; every decision reads its selection, collections and settings, and every
        /// action is delegated back to it.
        /// </summary>
        C1FlexGrid _grid;
        internal KeyboardHandler(C1FlexGrid grid)
        {
            _grid = grid;
        }
        internal void HandleKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            CellRange sel = _grid.Selection;

            // Nothing happens when there is no valid selection or when an earlier handler already
            // consumed the key.
            if (_grid.IsRangeValid(sel) && e.Handled == false)
            {
                bool ctrl = Kbd.IsControlPressed();
                bool shift = Kbd.IsShiftPressed();

                // When the selected row is a group header with children, sel is widened to its
                // merged range. Both the Left/Right collapse test and the Tab comparison below use
                // this widened range.
                GroupRow gr = _grid.Rows[sel.Row] as GroupRow;
                if (gr != null && gr.HasChildren)
                {
                    sel = _grid.GetMergedRange(_grid.Cells, sel);
                }

                switch (e.Key)
                {
                    // edit
                    case Key.Enter:
                        // When KeyActionEnter is None, Enter is left unhandled so it can reach
                        // other handlers.
                        if (_grid.KeyActionEnter != KeyAction.None)
                        {
                            MoveSelection((_grid.KeyActionEnter == KeyAction.None) ? KeyAction.MoveDown : _grid.KeyActionEnter);
                            e.Handled = true;
                        }
                        return;
                    case Key.Tab:
                        if (_grid.KeyActionTab != KeyAction.None && _grid.KeyActionTab != KeyAction.None)
                        {
                            MoveSelection(_grid.KeyActionTab);
                            e.Handled = true;

                            // With MoveAcrossOut, a Tab that leaves the selection equal to the
                            // range captured at the start is un-handled again. Focus can then move
                            // out of the grid, for example at its last cell.
                            if (_grid.KeyActionTab == KeyAction.MoveAcrossOut && _grid.Selection.Equals(sel))
                            {
                                e.Handled = false;
                            }
                        }
                        return;

                    // selection
                    case Key.Left:
                        // Left on an expanded group header collapses it instead of moving, but
                        // only when the selection starts at or before the first visible column.
                        // Elsewhere on that row, Left moves normally.
                        if (gr != null && !gr.IsCollapsed && gr.HasChildren && sel.LeftColumn <= _grid.Columns.FirstVisibleIndex)
                        {
                            gr.IsCollapsed = true;
                        }
                        else if (ctrl)
                        {
                            // Ctrl jumps to the first column. Shift passes extend=true, so the
                            // selection grows instead of moving.
                            MoveSelection(SelMove.None, SelMove.Home, shift, 0);
                        }
                        else
                        {
                            MoveSelection(SelMove.None, SelMove.Previous, shift, 0);
                        }
                        e.Handled = true;
                        return;
                    case Key.Right:
                        // Mirrors Left: it expands a collapsed group header when the selection
                        // starts at or before the first visible column.
                        if (gr != null && gr.IsCollapsed && gr.HasChildren && sel.LeftColumn <= _grid.Columns.FirstVisibleIndex)
                        {
                            gr.IsCollapsed = false;
                        }
                        else if (ctrl)
                        {
                            MoveSelection(SelMove.None, SelMove.End, shift, 0);
                        }
                        else
                        {
                            MoveSelection(SelMove.None, SelMove.Next, shift, 0);
                        }
                        e.Handled = true;
                        return;
                    case Key.Up:
                        if (ctrl)
                        {
                            MoveSelection(SelMove.Home, SelMove.None, shift, 0);
                        }
                        else
                        {
                            MoveSelection(SelMove.Previous, SelMove.None, shift, 0);
                        }
                        e.Handled = true;
                        return;
                    case Key.Down:
                        if (ctrl)
                        {
                            MoveSelection(SelMove.End, SelMove.None, shift, 0);
                        }
                        else
                        {
                            MoveSelection(SelMove.Next, SelMove.None, shift, 0);
                        }
                        e.Handled = true;
                        return;
                    case Key.Prior:
                        // The page size comes from the vertical scrollbar's LargeChange, so a page
                        // move matches one large scroll step.
                        MoveSelection(SelMove.PreviousPage, SelMove.None, shift, _grid.ScrollBarVertical.LargeChange);
                        e.Handled = true;
                        return;
                    case Key.Next:
                        MoveSelection(SelMove.NextPage, SelMove.None, shift, _grid.ScrollBarVertical.LargeChange);
                        e.Handled = true;
                        return;
                    case Key.Home:
                        MoveSelection(SelMove.None, SelMove.Home, shift, 0);
                        e.Handled = true;
                        return;
                    case Key.End:
                        MoveSelection(SelMove.None, SelMove.End, shift, 0);
                        e.Handled = true;
                        return;

                    // clipboard
                    case Key.A:
                        if (ctrl)
                        {
                            _grid.SelectAll();
                            e.Handled = true;
                            return;
                        }
                        // Plain letters fall out of the switch unhandled, so typing can still
                        // reach other handlers.
                        break;
                    case Key.C:
                    // Ctrl+C and Ctrl+Insert copy. Shift+Insert pastes and is checked only after
                    // the Ctrl test fails.
                    case Key.Insert:
                        if (ctrl)
                        {
                            Copy(e);
                            return;
                        }
                        if (shift && e.Key == Key.Insert)
                        {
                            Paste(e);
                            return;
                        }
                        break;
                    // Ctrl+X goes through the same Copy path, so it is handled only when clipboard
                    // copying is enabled.
                    case Key.X:
                        if (ctrl)
                        {
                            Copy(e);
                            return;
                        }
                        break;
                    case Key.Delete:
                        if (ctrl)
                        {
                            Copy(e);
                            return;
                        }
                        break;
                    case Key.V:
                        if (ctrl)
                        {
                            Paste(e);
                            return;
                        }
                        break;
                }
            }
        }
        #region ** clipboard handlers
        /// <summary>
        /// Marks the key handled only when ClipboardCopyMode allows copying; otherwise the key
        /// keeps routing.
        /// </summary>
        void Copy(KeyEventArgs e)
        {
            if (_grid.ClipboardCopyMode != ClipboardCopyMode.None)
            {
                _grid.Copy();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Marks the key handled only when ClipboardPasteMode allows pasting; otherwise the key
        /// keeps routing.
        /// </summary>
        void Paste(KeyEventArgs e)
        {
            if (_grid.ClipboardPasteMode != ClipboardPasteMode.None)
            {
                _grid.Paste();
                e.Handled = true;
            }
        }
        #endregion

        #region ** tab / return, selection
        /// <summary>
        /// Maps an Enter/Tab KeyAction onto row/column moves. Actions without a case, such as None,
        /// do nothing.
        /// </summary>
        private void MoveSelection(KeyAction action)
        {
            switch (action)
            {
                case KeyAction.MoveAcross:
                case KeyAction.MoveAcrossOut:
                    // Shift reverses the direction here and is not passed on as extend, so
                    // Shift+Tab steps back one cell rather than growing the selection.
                    if (Kbd.IsShiftPressed())
                    {
                        MoveSelection(SelMove.None, SelMove.PreviousCell, false, 0);
                    }
                    else
                    {
                        MoveSelection(SelMove.None, SelMove.NextCell, false, 0);
                    }
                    break;
                case KeyAction.MoveDown:
                    MoveSelection(SelMove.Next, SelMove.None, false, 0);
                    break;
            }
        }
        /// <summary>
        /// Forwards to the grid's SelectionHandler. Callers pass a pageSize of 0 except for
        /// PageUp/PageDown, which pass the scrollbar's LargeChange.
        /// </summary>
        private void MoveSelection(SelMove rowMove, SelMove colMove, bool extend, double pageSize)
        {
            _grid.SelectionHandler.MoveSelection(rowMove, colMove, extend, pageSize);
        }
        #endregion
    }
}

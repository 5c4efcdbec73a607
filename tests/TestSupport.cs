/*
 * An NUnit base fixture that opens a fresh main window before each test, reads the grid inside it,
 * and closes the window after the test. The helpers act the way a user would: they find menu,
 * toolbar and context items by their text, type into cells, select rows and click with the mouse.
 * Modal dialogs block the caller, so RunAnswering polls the open forms on a timer and passes each
 * visible one to a handler. Invoke and Field reach non-public members by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    /// <summary>
    /// Starts the main window as Program does and drives it through its menus, grid and dialogs.
    /// </summary>
    internal abstract class FormTestBase
    {
        /// <summary>
        /// Set fresh by StartForm before each test and closed by CloseForm after it.
        /// </summary>
        protected Form1 form;
        protected DataGridView grid;

        [SetUp]
        public void StartForm()
        {
            // Mono's settings keep the values a former test saved, so the ones read at start
            // are set here.
            Properties.Settings.Default.trace = false;
            Properties.Settings.Default.viewQuickMemories = false;
            Properties.Settings.Default.viewUnusedMemories = true;
            // Showing the form and pumping messages first means the controls exist and are laid
            // out before the grid is searched for.
            form = new Form1();
            form.Show();
            Application.DoEvents();
            // The first DataGridView found in the form's control tree.
            grid = (DataGridView)Find<DataGridView>(form);
        }

        [TearDown]
        public void CloseForm()
        {
            // Marks every row unchanged before the window closes. Any dialog that still opens
            // during Close is answered with OK or No, so teardown does not hang on it.
            form.K3MEDataSet.AcceptChanges();
            RunAnswering(form.Close, Press("OK", "No"));
            form.Dispose();
        }

        /// <summary>
        /// Searches depth-first in control order and returns the first match. The children of a
        /// match are not searched, and the result is null when nothing matches.
        /// </summary>
        protected static Control Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                {
                    return c;
                }
                Control inner = Find<T>(c);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>
        /// A menu, toolbar or context menu item by its path of texts, '&' left out.
        /// </summary>
        protected ToolStripItem Item(params string[] path)
        {
            // Paths start at the main menu. A first element of "Context" or "Toolbar" starts the
            // search at the grid's context menu or at the toolbar instead, and that element is
            // skipped. For example, the path ("File", "Open") matches "&File" and then "&Open" in
            // its drop-down.
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            int start = 0;
            if (path[0] == "Context" || path[0] == "Toolbar")
            {
                items = path[0] == "Context" ? grid.ContextMenuStrip.Items : FindToolbar().Items;
                start = 1;
            }
            ToolStripItem item = null;
            for (int i = start; i < path.Length; ++i)
            {
                item = null;
                foreach (ToolStripItem candidate in items)
                {
                    // There is no break, so when two items share a text the last one wins.
                    if (candidate.Text != null && candidate.Text.Replace("&", "") == path[i])
                    {
                        item = candidate;
                    }
                }
                Assert.IsNotNull(item, "no item " + path[i]);
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                // An item that is not a menu item has no children. Any further path element would
                // then throw on the null collection.
                items = menuItem == null ? null : menuItem.DropDownItems;
            }
            return item;
        }

        private ToolStrip FindToolbar()
        {
            // Only the form's top-level controls are searched. MenuStrip derives from ToolStrip,
            // so it has to be excluded.
            foreach (Control c in form.Controls)
            {
                if (c is ToolStrip && !(c is MenuStrip))
                {
                    return (ToolStrip)c;
                }
            }
            return null;
        }

        protected ToolStripComboBox Ports()
        {
            // Returns the first combo box on the toolbar, or null if there is none.
            foreach (ToolStripItem item in FindToolbar().Items)
            {
                if (item is ToolStripComboBox)
                {
                    return (ToolStripComboBox)item;
                }
            }
            return null;
        }

        protected void Click(params string[] path)
        {
            Item(path).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks an item that opens modal dialogs, answering each one with handle.
        /// </summary>
        protected void ClickAnswering(Action<Form> handle, params string[] path)
        {
            RunAnswering(delegate { Item(path).PerformClick(); }, handle);
        }

        protected static void RunAnswering(Action action, Action<Form> handle)
        {
            // A modal dialog runs its own message loop, which still dispatches this timer's ticks.
            // That lets handle reach the dialog while action is blocked inside it.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The open forms are copied to a list first, because handle may close forms while
                // they are being enumerated. A dialog that handle leaves open is passed to it
                // again on each tick, every 50 ms.
                foreach (Form open in new List<Form>(OpenForms()))
                {
                    if (!(open is Form1) && open.Visible)
                    {
                        handle(open);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            // Turns the non-generic FormCollection into an IEnumerable<Form> that the List
            // constructor can take.
            foreach (Form open in Application.OpenForms)
            {
                yield return open;
            }
        }

        /// <summary>
        /// Clicks the button of a dialog or message box whose text, '&' left out, is one of texts.
        /// </summary>
        protected static Action<Form> Press(params string[] texts)
        {
            return delegate(Form dialog)
            {
                // Clicks the first matching button in depth-first order. If no button matches, the
                // dialog stays open and the timer keeps trying.
                foreach (Control c in AllControls(dialog))
                {
                    if (c is Button && Array.IndexOf(texts, c.Text.Replace("&", "")) >= 0)
                    {
                        ((Button)c).PerformClick();
                        return;
                    }
                }
            };
        }

        /// <summary>
        /// A lazy, depth-first list of all descendants, each parent before its children.
        /// </summary>
        protected static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in AllControls(c))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// The grid row of a memory, or null when the filter hides it.
        /// </summary>
        protected DataGridViewRow Row(short memoryID)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The cast requires each ID cell to hold a boxed short.
                if ((short)row.Cells["gridColumnID"].Value == memoryID)
                {
                    return row;
                }
            }
            return null;
        }

        protected K3MEDataSet.FrequencyMemoryRow Memory(short memoryID)
        {
            return form.K3MEDataSet.FrequencyMemory.FindByID(memoryID);
        }

        /// <summary>
        /// Types text into a memory's cell and leaves the cell, as a user would; returns the
        /// cell's error text.
        /// </summary>
        protected string Type(short memoryID, string columnName, string text)
        {
            // Row returns null for a hidden memory, so this throws for a memory the filter hides.
            DataGridViewCell cell = Row(memoryID).Cells[columnName];
            if (grid.CurrentCell != cell)
            {
                grid.CurrentCell = cell;
            }
            if (!grid.IsCurrentCellInEditMode)
            {
                // BeginEdit(true) selects the cell's existing text, and the next line replaces all
                // of it.
                grid.BeginEdit(true);
            }
            grid.EditingControl.Text = text;
            // Marking the cell dirty makes EndEdit commit the typed text and run validation. The
            // cell's ErrorText is read after the queued messages have been pumped.
            grid.NotifyCurrentCellDirty(true);
            grid.EndEdit();
            Application.DoEvents();
            return grid.CurrentCell.ErrorText;
        }

        /// <summary>
        /// Selects whole grid rows, the way the row headers do.
        /// </summary>
        protected void Select(params short[] memoryIDs)
        {
            grid.ClearSelection();
            // Setting the current cell also selects it, so the selection is cleared again. The
            // current row is moved to the first memory given. An empty array throws here.
            grid.CurrentCell = Row(memoryIDs[0]).Cells["gridColumnDisplayID"];
            grid.ClearSelection();
            foreach (short id in memoryIDs)
            {
                Row(id).Selected = true;
            }
        }

        /// <summary>
        /// Clicks a grid cell, or with rowIndex -1 a column header, through the grid's own mouse
        /// handling, as the mouse does.
        /// </summary>
        protected void ClickGrid(int columnIndex, int rowIndex)
        {
            // The centre of the cell's full rectangle is used. For bounds (100, 20, 80, 22) the
            // click lands at (140, 31). A cell that is not displayed gives an empty rectangle, and
            // the click then lands at (0, 0).
            Rectangle bounds = grid.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            foreach (string handler in new string[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
            {
                // These protected Control methods are virtual, so DataGridView's own overrides
                // run, in the order down, up, click.
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
            }
            Application.DoEvents();
        }

        protected static object Invoke(object target, string method, params object[] args)
        {
            // Looks only at the target's runtime type, so a private method declared on a base
            // class is not found.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        protected static object Field(object target, string name)
        {
            // Reads a non-public instance field declared on the target's runtime type.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}

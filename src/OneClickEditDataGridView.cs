using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A DataGridView that starts editing a cell on the first click rather than the second.
    /// </summary>
    internal class OneClickEditDataGridView : DataGridView
    {
        /// <summary>
        /// Mono's DataGridView differs from the framework's in ways that the form relies on: it
        /// raises no RowsAdded for the rows it makes from its data source, leaves the columns'
        /// ValueType unset, keeps a text column's MaxInputLength from its cells, hands
        /// CellValidating the edited value already parsed rather than its text, cannot parse an
        /// emptied cell, validates again when a handler ends the edit, stores the edited value over
        /// one a handler stored, raises CellValidated before it stores the value, raises no
        /// CellClick for a column header, and leaves a cell's edit open while it rebuilds the rows
        /// of a reset list. On Mono this grid mends them.
        /// </summary>
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        private static readonly FieldInfo formattedValueField =
            typeof(DataGridViewCellValidatingEventArgs).GetField("formattedValue", BindingFlags.Instance | BindingFlags.NonPublic);

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && CurrentCell != null && !IsCurrentCellInEditMode)
            {
                BeginEdit(true);
            }
        }

        private static readonly FieldInfo cellClickEventField =
            typeof(DataGridView).GetField("CellClickEvent", BindingFlags.Static | BindingFlags.NonPublic);

        private static readonly MethodInfo listChangedMethod =
            typeof(DataGridView).GetMethod("OnListChanged", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Mono raises no CellClick for a click on a column header, which the framework raises with
        /// RowIndex -1, and its OnCellClick takes no header; the CellClick handlers are called here.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (isMono && cellClickEventField != null)
            {
                DataGridViewCellEventHandler handler = (DataGridViewCellEventHandler)Events[cellClickEventField.GetValue(null)];
                if (handler != null)
                {
                    handler(this, new DataGridViewCellEventArgs(e.ColumnIndex, -1));
                }
            }
            base.OnColumnHeaderMouseClick(e);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (isMono && DataSource != null && BindingContext != null)
            {
                // The grid has just subscribed to the list; its handler is put between these two.
                CurrencyManager currencyManager = (CurrencyManager)BindingContext[DataSource, DataMember];
                ListChangedEventHandler gridListChanged = (ListChangedEventHandler)Delegate.CreateDelegate(
                    typeof(ListChangedEventHandler), this, listChangedMethod);
                currencyManager.ListChanged -= OnBoundListChanging;
                currencyManager.ListChanged -= gridListChanged;
                currencyManager.ListChanged -= OnBoundListChanged;
                currencyManager.ListChanged += OnBoundListChanging;
                currencyManager.ListChanged += gridListChanged;
                currencyManager.ListChanged += OnBoundListChanged;
                PropertyDescriptorCollection properties = currencyManager.GetItemProperties();
                foreach (DataGridViewColumn column in Columns)
                {
                    PropertyDescriptor property = properties.Find(column.DataPropertyName, false);
                    if (property != null)
                    {
                        if (column.CellTemplate.GetType() == typeof(DataGridViewTextBoxCell))
                        {
                            NullParsingTextBoxCell cell = new NullParsingTextBoxCell();
                            cell.MaxInputLength = ((DataGridViewTextBoxColumn)column).MaxInputLength;
                            column.CellTemplate = cell;
                        }
                        column.ValueType = property.PropertyType;
                        column.CellTemplate.ValueType = property.PropertyType;
                    }
                }
                OnBoundListChanged(currencyManager, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        private bool inCellValidating;

        /// <summary>
        /// A handler that ends the edit while it validates makes Mono validate again, without
        /// end; such a nested validation fails, as the framework's nested EndEdit does.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (!isMono)
            {
                base.OnCellValidating(e);
                return;
            }
            if (inCellValidating)
            {
                e.Cancel = true;
                return;
            }
            if (formattedValueField != null && EditingControl != null)
            {
                formattedValueField.SetValue(e, EditingControl.Text);
            }
            DataGridViewCell cell = CurrentCell;
            object value = cell == null ? null : cell.Value;
            inCellValidating = true;
            try
            {
                base.OnCellValidating(e);
            }
            finally
            {
                inCellValidating = false;
            }
            // Mono then stores the edited value even where a handler stored its own; the
            // handler's value is put back.
            if (!e.Cancel && cell != null && !Equals(value, cell.Value))
            {
                object kept = cell.Value;
                BeginInvoke((MethodInvoker)delegate { cell.Value = kept; });
            }
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            if (isMono && IsHandleCreated)
            {
                BeginInvoke((MethodInvoker)delegate { base.OnCellValidated(e); });
            }
            else
            {
                base.OnCellValidated(e);
            }
        }

        private object editedItem;

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            editedItem = Rows[e.RowIndex].DataBoundItem;
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// Mono rebuilds the rows of a reset list with the current cell's edit still open, which
        /// leaves its editing control behind; the framework ends the edit first, as this handler,
        /// put ahead of the grid's own, does. By then a filter may have put another item, or
        /// none, at the edited row's place, so that edit is dropped rather than stored there.
        /// </summary>
        private void OnBoundListChanging(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset && IsCurrentCellInEditMode &&
                (Rows[CurrentCell.RowIndex].DataBoundItem != editedItem || !EndEdit()))
            {
                CancelEdit();
            }
        }

        private void OnBoundListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex < Rows.Count)
            {
                OnRowsAdded(new DataGridViewRowsAddedEventArgs(e.NewIndex, 1));
            }
            else if (e.ListChangedType == ListChangedType.Reset && Rows.Count > 0)
            {
                OnRowsAdded(new DataGridViewRowsAddedEventArgs(0, Rows.Count));
            }
            else
            {
                return;
            }
            // Nor does Mono size an AllCells column again for the values that RowsAdded sets.
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.Visible && column.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.AllCells)
                {
                    AutoResizeColumn(column.Index, DataGridViewAutoSizeColumnMode.AllCells);
                }
            }
        }

        /// <summary>
        /// A text cell that parses empty text to the data source's null, which Mono's does not.
        /// </summary>
        private class NullParsingTextBoxCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                                                       TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                if (formattedValue as string == string.Empty && cellStyle != null)
                {
                    return cellStyle.DataSourceNullValue;
                }
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }
    }
}

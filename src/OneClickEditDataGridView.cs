using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dralarel.FrequencyMemoryEditor
{
    /// <summary>
    /// A DataGridView that starts editing a cell on the first click rather than the second.
    /// </summary>
    internal class OneClickEditDataGridView : DataGridView
    {
        /// <summary>
        /// Mono's DataGridView raises no RowsAdded for the rows it makes from its data source, so
        /// this grid raises it there once the rows stand.
        /// </summary>
        private static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && CurrentCell != null && !IsCurrentCellInEditMode)
            {
                BeginEdit(true);
            }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (isMono && DataSource != null && BindingContext != null)
            {
                // The grid has just subscribed to the list, so this handler runs after its own.
                CurrencyManager currencyManager = (CurrencyManager)BindingContext[DataSource, DataMember];
                currencyManager.ListChanged -= OnBoundListChanged;
                currencyManager.ListChanged += OnBoundListChanged;
                OnBoundListChanged(currencyManager, new ListChangedEventArgs(ListChangedType.Reset, -1));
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
        }
    }
}

// Stand-in for DevExpress.Data (column sort order, unbound column types, selection events) and the print brick types editors hand to printing, written for this project.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>A view's data source rows by list-source index.</summary>
    public class BaseGridController
    {
        private readonly Func<int, object> getListSourceRow;
        public BaseGridController(Func<int, object> getListSourceRow) { this.getListSourceRow = getListSourceRow; }
        public object GetListSourceRow(int listSourceRow) { return getListSourceRow(listSourceRow); }
    }
}

namespace DevExpress.XtraPrinting
{
    public interface IBrick { }
    public interface IVisualBrick : IBrick { string Text { get; set; } }
    public interface ITextBrick : IVisualBrick { }

    /// <summary>A piece of text in a printed document.</summary>
    public class TextBrick : ITextBrick
    {
        public string Text { get; set; }
        public override string ToString() { return Text; }
    }

    /// <summary>Base of a printing system: makes the bricks an editor prints itself with.</summary>
    public class PrintingSystemBase : Component
    {
        public virtual ITextBrick CreateTextBrick() { return new TextBrick(); }
    }

    /// <summary>What an editor needs to print a cell value.</summary>
    public class PrintCellHelperInfo
    {
        public PrintCellHelperInfo(PrintingSystemBase ps, object editValue, string displayText)
        {
            PS = ps; EditValue = editValue; DisplayText = displayText;
        }
        public PrintingSystemBase PS { get; private set; }
        public object EditValue { get; private set; }
        public string DisplayText { get; private set; }
    }
}

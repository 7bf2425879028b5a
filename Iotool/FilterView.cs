/*
 * A form that shows a chosen set of ports from a ListData in a grid and refreshes it on a timer.
 * AddRowIndex builds m_indexList from port names, and Commit adds the rows, does the first fill
 * from that list and starts the timer. Each tick refills the rows through FilterListView with the
 * current digit format, and the form closes when a refill fails. Ticking a row copies its value
 * into the override cell and opens it for editing, and ending that edit passes the row to
 * ApplyOverrides. The value column's context menu sets the number format and the refresh interval,
 * and a header sort rebuilds the index list from the port names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Iotool {

public class FilterView : Form {
    /// <summary>
    /// Row i of the grid shows the port whose index is m_indexList[i].
    /// </summary>
    readonly IList<int> m_indexList = new List<int>(10000);
    /// <summary>
    /// The timer starts only in Commit, after this is set, so the tick handler can use it without a
    /// null check.
    /// </summary>
    ListData m_data;	
    /// <summary>
    /// Passed to FilterListView on every fill; only the digit menu handlers change it.
    /// </summary>
    int m_digit;
    /// <summary>
    /// Set while a tick of the override column is handled. Mono's DataGridView commits the tick
    /// again when the current cell moves, raising CellValueChanged again; this ends that.
    /// </summary>
    bool m_handlingTick;
    /// <summary>
    /// Members number from 0 in this order, so Decimal is 0 and matches m_digit's initial value.
    /// </summary>
    enum DigitType {
        Decimal,
        Hex,
        Binary
    };

    private IContainer components;
    public CustomDataGridView filterDataGridView;
    private Timer filterTimer;
    private ContextMenuStrip digitList;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem toolStripMenuItem2;
    private ToolStripMenuItem toolStripMenuItem3;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem toolStripMenuItem4;
    private ToolStripMenuItem toolStripMenuItem6;
    private ToolStripMenuItem toolStripMenuItem7;
    private ToolStripMenuItem msToolStripMenuItem;
    private ToolStripMenuItem msToolStripMenuItem1;
    private ToolStripMenuItem msToolStripMenuItem2;
    private ToolStripMenuItem msToolStripMenuItem3;
    private ToolStripMenuItem msToolStripMenuItem4;
    private ToolStripMenuItem msToolStripMenuItem5;
    private ToolStripMenuItem msToolStripMenuItem6;
    private DataGridViewCheckBoxColumn Column1;
    private DataGridViewTextBoxColumn Column2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

    public DataGridView GetFilterListView(){ return filterDataGridView;}

    public FilterView(Form parent )
    {
        InitializeComponent();
        // Being owned by parent, this form stays in front of it and is closed with it.
        Owner = parent;
        StartPosition = FormStartPosition.CenterScreen;
    }
    /// <summary>
    /// On failure the added rows stay in the grid but nothing refreshes them.
    /// </summary>
    public bool Commit(int rowCount, ref ListData data)
    {
        m_data = data;
        // The rows must exist before FilterListView fills them. The timer starts only if this
        // first fill succeeds.
        filterDataGridView.Rows.Add(rowCount);
        if (data.FilterListView(ref filterDataGridView, m_indexList , m_digit ))
        {
            UpdateFilterFormHeaderText();
            filterTimer.Start();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Duplicates are not checked, so a name added twice gets two entries and two rows.
    /// </summary>
    public bool AddRowIndex(string name, ref ListData data)
    {
        m_data = data;
        // A return of -1 means no port has this name, and nothing is added.
        int hit = data.FindIndexByName(name);
        if (-1 == hit)
        {
            return false;
        }
        m_indexList.Add(hit);

        return true;
    }
    public void ClearList()
    {
        // Clears the indices and the rows together so they stay aligned.
        m_indexList.Clear();
        filterDataGridView.Rows.Clear();
    }

    void UpdateFilterFormHeaderText()
    {
        // The timer interval is in milliseconds and is the single format argument.
        this.Text = String.Format(Iotool.Properties.Resources.FilterHeaderText , filterTimer.Interval);
     }
    private void filter_Load(object sender, EventArgs e)
    {
    }
    private void filterDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
    }
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, so the grid is written here directly.
    /// </summary>
    private void filterTimer_Tick(object sender, EventArgs e)
    {
        // A failed refresh closes the window.
        if (false == m_data.FilterListView(ref filterDataGridView , m_indexList , m_digit))
        {
            Close();
        }
    }
    /// <summary>
    /// m_digit holds a DigitType as an int and takes effect on the next timer tick.
    /// </summary>
    void toolStripMenuItem1_Click(object sender, EventArgs e)
    {
        m_digit = (int)DigitType.Hex;
    }

    void toolStripMenuItem2_Click(object sender, EventArgs e)
    {
        m_digit = (int)DigitType.Binary;
    }

    void toolStripMenuItem3_Click(object sender, EventArgs e)
    {
        m_digit = (int)DigitType.Decimal;
    }

    /// <summary>
    /// The title shows the interval in effect after each change.
    /// </summary>
    void toolStripMenuItem6_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 10;
        UpdateFilterFormHeaderText();
    }

    void toolStripMenuItem7_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 20;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 30;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 40;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem2_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 50;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem3_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 100;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem4_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 200;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem5_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 500;
        UpdateFilterFormHeaderText();
    }

    void msToolStripMenuItem6_Click(object sender, EventArgs e)
    {
        filterTimer.Interval = 1000;
        UpdateFilterFormHeaderText();
    }

    void filterDataGridView_CellEndEdit( object sender, DataGridViewCellEventArgs e)
    {
        // Row -1 is the header. Edits that end while another form is active are not applied.
        if( ( (int)ColTypes.OverrideValCol == e.ColumnIndex ) && ( 0 <= e.RowIndex ) && ( Form.ActiveForm == this ) )
        {
            m_data.ApplyOverrides( filterDataGridView , e.RowIndex , true );
        }
    }

    private void filterDataGridView_CellValueChanged( object sender, DataGridViewCellEventArgs e)
    {
        // Reacts only to checkbox changes while this form is active, and only after
        // Commit or AddRowIndex has set m_data.
        if( ( (int)ColTypes.CheckBoxCol == e.ColumnIndex ) && (0 <= e.RowIndex) && ( m_data != null ) && ( Form.ActiveForm == this ) && !m_handlingTick )
        {
            // Set before any cell is written, so the repeated CellValueChanged described above
            // returns at once.
            m_handlingTick = true;
            UpdateOverrideValueCell( ref filterDataGridView , e.RowIndex );
            m_data.UpdateRow( ref filterDataGridView , e.RowIndex );
            // Ticking a row moves focus to its override cell and opens the editor.
            if (Convert.ToBoolean(filterDataGridView.Rows[e.RowIndex].Cells[(int)ColTypes.CheckBoxCol].Value))
            {
                // Setting CurrentCell ends the checkbox edit, which is what can raise the repeated
                // CellValueChanged.
                filterDataGridView.CurrentCell = filterDataGridView[(int)ColTypes.OverrideValCol, e.RowIndex];
                filterDataGridView.BeginEdit( false );
            }
            m_handlingTick = false;
        }
    }

    /// <summary>
    /// The value is copied as displayed. If the value cell shows a number in hex, the override cell
    /// starts with that same hex text.
    /// </summary>
    private void UpdateOverrideValueCell(ref CustomDataGridView gridView, int rowIndex)
    {
        // Ticked: the override cell starts from the current value. Unticked: the
        // override cell is emptied and ApplyOverrides runs for the row.
        if (Convert.ToBoolean(gridView.Rows[rowIndex].Cells[(int)ColTypes.CheckBoxCol].Value))
        {
            gridView.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = gridView.Rows[rowIndex].Cells[(int)ColTypes.RealValueCol].Value;
        }
        else
        {
            // Emptying the cell raises CellValueChanged for the override column, which the column
            // check in that handler ignores.
            gridView.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = "";
            m_data.ApplyOverrides(filterDataGridView, rowIndex, true);
        }
    }

    private void filterDataGridView_MouseClick(object sender, MouseEventArgs e)
    {
        // Hit testing on the click position tells header clicks from cell clicks.
        DataGridView.HitTestInfo hit = filterDataGridView.HitTest(e.X, e.Y);

        // A header click uses EditOnKeystrokeOrF2 and ends any open edit. A click anywhere else
        // restores EditOnEnter.
        if (hit.Type == DataGridViewHitTestType.ColumnHeader)
        {
            filterDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            filterDataGridView.EndEdit();
        }
        else
        {
            // EditOnEnter opens an editor as soon as a cell becomes current, which lets BeginEdit
            // on a ticked row take effect at once.
            filterDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
        }
    }

    /// <summary>
    /// Commits the edit at once so that ticking a checkbox raises CellValueChanged immediately
    /// rather than only when the cell loses focus.
    /// </summary>
    private void filterDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        if (filterDataGridView.IsCurrentCellDirty == true)
        {
            // CommitEdit stores the value without ending the edit, so the cell stays in edit mode.
            filterDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    internal void UpdateGrid()
    {
        // Does nothing until Commit or AddRowIndex has set m_data.
        if (m_data != null)
        {
            m_data.UpdateGridStyle(filterDataGridView);
        }
    }

    /// <summary>
    /// The override value column is not sortable, so its header click cannot reorder rows.
    /// </summary>
    private void filterDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        if ((int)ColTypes.OverrideValCol == e.ColumnIndex)
        {
            return;
        }
        // After a sort, rebuilds m_indexList so that row i again maps to the port named in that
        // row. A row with no port name stops the rebuild, and later entries keep their old
        // indices.
        for (int row = 0; row < filterDataGridView.Rows.Count; row++)
        {
            // Rows are read in their new order. Suppose the port at list index 7 now sorts into
            // row 0: m_indexList[0] becomes 7.
            object portName = filterDataGridView.Rows[row].Cells[(int)ColTypes.PortNameCol].Value;
            if (portName == null)
            {
                return;
            }
            // Each entry is replaced by whatever FindIndexByName returns, -1 included.
            m_indexList[row] = m_data.FindIndexByName(portName.ToString());
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the timer and the context menu, so disposing it stops the timer and
        // frees the menu.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Columns are added in the order checkbox, override value, port name, value. The handlers
    /// index cells with ColTypes values, so those values must match this order. The value column
    /// carries the digit and interval menu, and only the override column is marked not sortable.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterView));
        this.digitList = new ContextMenuStrip(this.components);
        this.toolStripMenuItem3 = new ToolStripMenuItem();
        this.toolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripMenuItem2 = new ToolStripMenuItem();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.toolStripMenuItem4 = new ToolStripMenuItem();
        this.toolStripMenuItem6 = new ToolStripMenuItem();
        this.toolStripMenuItem7 = new ToolStripMenuItem();
        this.msToolStripMenuItem = new ToolStripMenuItem();
        this.msToolStripMenuItem1 = new ToolStripMenuItem();
        this.msToolStripMenuItem2 = new ToolStripMenuItem();
        this.msToolStripMenuItem3 = new ToolStripMenuItem();
        this.msToolStripMenuItem4 = new ToolStripMenuItem();
        this.msToolStripMenuItem5 = new ToolStripMenuItem();
        this.msToolStripMenuItem6 = new ToolStripMenuItem();
        this.filterTimer = new Timer(this.components);
        this.filterDataGridView = new CustomDataGridView();
        this.Column1 = new DataGridViewCheckBoxColumn();
        this.Column2 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
        this.digitList.SuspendLayout();
        ((ISupportInitialize)(this.filterDataGridView)).BeginInit();
        this.SuspendLayout();
        //
        // digitList
        //
        this.digitList.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator1,
            this.toolStripMenuItem4});
        this.digitList.Name = "digitList";
        this.digitList.Size = new Size(118, 98);
        this.digitList.Text = "Tools";
        //
        // toolStripMenuItem3
        //
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new Size(117, 22);
        this.toolStripMenuItem3.Text = "Decimal";
        this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
        //
        // toolStripMenuItem1
        //
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new Size(117, 22);
        this.toolStripMenuItem1.Text = "Hex";
        this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
        //
        // toolStripMenuItem2
        //
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new Size(117, 22);
        this.toolStripMenuItem2.Text = "Binary";
        this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
        //
        // toolStripSeparator1
        //
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new Size(114, 6);
        //
        // toolStripMenuItem4
        //
        this.toolStripMenuItem4.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.msToolStripMenuItem,
            this.msToolStripMenuItem1,
            this.msToolStripMenuItem2,
            this.msToolStripMenuItem3,
            this.msToolStripMenuItem4,
            this.msToolStripMenuItem5,
            this.msToolStripMenuItem6});
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Size = new Size(117, 22);
        this.toolStripMenuItem4.Text = "Update ";
        //
        // toolStripMenuItem6
        //
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        this.toolStripMenuItem6.Size = new Size(125, 22);
        this.toolStripMenuItem6.Text = "10 [ms]";
        this.toolStripMenuItem6.Click += new EventHandler(this.toolStripMenuItem6_Click);
        //
        // toolStripMenuItem7
        //
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        this.toolStripMenuItem7.Size = new Size(125, 22);
        this.toolStripMenuItem7.Text = "20 [ms]";
        this.toolStripMenuItem7.Click += new EventHandler(this.toolStripMenuItem7_Click);
        //
        // msToolStripMenuItem
        //
        this.msToolStripMenuItem.Name = "msToolStripMenuItem";
        this.msToolStripMenuItem.Size = new Size(125, 22);
        this.msToolStripMenuItem.Text = "30 [ms]";
        this.msToolStripMenuItem.Click += new EventHandler(this.msToolStripMenuItem_Click);
        //
        // msToolStripMenuItem1
        //
        this.msToolStripMenuItem1.Name = "msToolStripMenuItem1";
        this.msToolStripMenuItem1.Size = new Size(125, 22);
        this.msToolStripMenuItem1.Text = "40 [ms]";
        this.msToolStripMenuItem1.Click += new EventHandler(this.msToolStripMenuItem1_Click);
        //
        // msToolStripMenuItem2
        //
        this.msToolStripMenuItem2.Name = "msToolStripMenuItem2";
        this.msToolStripMenuItem2.Size = new Size(125, 22);
        this.msToolStripMenuItem2.Text = "50 [ms]";
        this.msToolStripMenuItem2.Click += new EventHandler(this.msToolStripMenuItem2_Click);
        //
        // msToolStripMenuItem3
        //
        this.msToolStripMenuItem3.Name = "msToolStripMenuItem3";
        this.msToolStripMenuItem3.Size = new Size(125, 22);
        this.msToolStripMenuItem3.Text = "100 [ms]";
        this.msToolStripMenuItem3.Click += new EventHandler(this.msToolStripMenuItem3_Click);
        //
        // msToolStripMenuItem4
        //
        this.msToolStripMenuItem4.Name = "msToolStripMenuItem4";
        this.msToolStripMenuItem4.Size = new Size(125, 22);
        this.msToolStripMenuItem4.Text = "200 [ms]";
        this.msToolStripMenuItem4.Click += new EventHandler(this.msToolStripMenuItem4_Click);
        //
        // msToolStripMenuItem5
        //
        this.msToolStripMenuItem5.Name = "msToolStripMenuItem5";
        this.msToolStripMenuItem5.Size = new Size(125, 22);
        this.msToolStripMenuItem5.Text = "500 [ms]";
        this.msToolStripMenuItem5.Click += new EventHandler(this.msToolStripMenuItem5_Click);
        //
        // msToolStripMenuItem6
        //
        this.msToolStripMenuItem6.Name = "msToolStripMenuItem6";
        this.msToolStripMenuItem6.Size = new Size(125, 22);
        this.msToolStripMenuItem6.Text = "1000 [ms]";
        this.msToolStripMenuItem6.Click += new EventHandler(this.msToolStripMenuItem6_Click);
        //
        // filterTimer
        //
        this.filterTimer.Tick += new EventHandler(this.filterTimer_Tick);
        //
        // filterDataGridView
        //
        this.filterDataGridView.AllowDrop = true;
        this.filterDataGridView.AllowUserToAddRows = false;
        this.filterDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.filterDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.filterDataGridView.BackgroundColor = SystemColors.Control;
        this.filterDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
        this.filterDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
        this.filterDataGridView.Location = new Point(1, 1);
        this.filterDataGridView.Name = "filterDataGridView";
        this.filterDataGridView.Size = new Size(394, 144);
        this.filterDataGridView.TabIndex = 3;
        this.filterDataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.filterDataGridView_CellValueChanged);
        this.filterDataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.filterDataGridView_ColumnHeaderMouseClick);
        this.filterDataGridView.MouseClick += new MouseEventHandler(this.filterDataGridView_MouseClick);
        this.filterDataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.filterDataGridView_CellEndEdit);
        this.filterDataGridView.CurrentCellDirtyStateChanged += new EventHandler(this.filterDataGridView_CurrentCellDirtyStateChanged);
        this.filterDataGridView.CellContentClick += new DataGridViewCellEventHandler(this.filterDataGridView_CellContentClick);
        //
        // Column1
        //
        this.Column1.FillWeight = 10F;
        this.Column1.HeaderText = "";
        this.Column1.MinimumWidth = 21;
        this.Column1.Name = "Column1";
        //
        // Column2
        //
        this.Column2.FillWeight = 113.5159F;
        this.Column2.HeaderText = "Override Value";
        this.Column2.Name = "Column2";
        this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
        //
        // dataGridViewTextBoxColumn2
        //
        this.dataGridViewTextBoxColumn2.FillWeight = 152.9872F;
        this.dataGridViewTextBoxColumn2.HeaderText = "Port Name";
        this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
        this.dataGridViewTextBoxColumn2.ReadOnly = true;
        //
        // dataGridViewTextBoxColumn3
        //
        this.dataGridViewTextBoxColumn3.ContextMenuStrip = this.digitList;
        this.dataGridViewTextBoxColumn3.FillWeight = 152.9872F;
        this.dataGridViewTextBoxColumn3.HeaderText = "Value";
        this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
        //
        // FilterView
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(396, 146);
        this.Controls.Add(this.filterDataGridView);
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.Name = "FilterView";
        this.Text = "Filter";
        this.Load += new EventHandler(this.filter_Load);
        this.digitList.ResumeLayout(false);
        ((ISupportInitialize)(this.filterDataGridView)).EndInit();
        this.ResumeLayout(false);
    }
}
}

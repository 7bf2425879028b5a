/*
 * Shows a script as rows in a DataGridView inside a Windows Forms editor, and saves those rows as
 * XML. The grid is either bound to a supplied DataTable through a BindingSource or built empty
 * with four named columns. Any cell edit marks the form as changed by adding " *" to its title.
 * Saving copies the first four cells of every grid row into a fresh DataTable and writes it to the
 * remembered file or to one picked in a dialog, which clears the marker. Closing with unsaved
 * edits offers Save As, and the remove-row button is enabled only after entering a cell while rows
 * are selected.
 */
namespace Iotool
{
    using System;
    using System.Windows.Forms;
    using System.Data;
    using System.IO;
    using System.Drawing;

    /// <summary>
    /// A form to edit script
    /// </summary>
    public class ScriptView : Form
    {
        /// <summary>
        /// Variable - Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.SaveFileDialog scriptSaveFileDialog;
        private System.Windows.Forms.BindingSource scriptBindingSource2;
        private System.Windows.Forms.BindingSource scriptBindingSource;
        private System.Windows.Forms.BindingSource scriptBindingSource1;
        private System.Windows.Forms.OpenFileDialog scriptOpenFileDialog;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox scriptGroupBox;
        private System.Windows.Forms.Button saveScriptBtn;
        private System.Windows.Forms.Button saveRemoveRowBtn;
        private System.Windows.Forms.Button savAsBtn;

        /// <summary>
        /// Path of the last successful Save As, or the name set by SetFileName. While it is null or
        /// empty, Save falls back to Save As.
        /// </summary>
        private string m_fileName;

        /// <summary>
        /// True from the first cell value change until a save succeeds; it controls the " *" title
        /// suffix and the save prompt on closing.
        /// </summary>
        private bool m_changed;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptView));
            this.button1 = new System.Windows.Forms.Button();
            this.scriptSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.scriptOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.scriptGroupBox = new System.Windows.Forms.GroupBox();
            this.saveScriptBtn = new System.Windows.Forms.Button();
            this.saveRemoveRowBtn = new System.Windows.Forms.Button();
            this.savAsBtn = new System.Windows.Forms.Button();
            this.scriptBindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.scriptBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.scriptBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(12, 256);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 22);
            this.button1.TabIndex = 1;
            this.button1.Text = "Save script";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // scriptOpenFileDialog
            // 
            this.scriptOpenFileDialog.FileName = "Script1";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 248);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // scriptGroupBox
            // 
            this.scriptGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scriptGroupBox.Location = new System.Drawing.Point(2, 1);
            this.scriptGroupBox.Name = "scriptGroupBox";
            this.scriptGroupBox.Size = new System.Drawing.Size(615, 266);
            this.scriptGroupBox.TabIndex = 0;
            this.scriptGroupBox.TabStop = false;
            // 
            // saveScriptBtn
            // 
            this.saveScriptBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveScriptBtn.Location = new System.Drawing.Point(500, 273);
            this.saveScriptBtn.Name = "saveScriptBtn";
            this.saveScriptBtn.Size = new System.Drawing.Size(105, 23);
            this.saveScriptBtn.TabIndex = 1;
            this.saveScriptBtn.Text = "Save";
            this.saveScriptBtn.UseVisualStyleBackColor = true;
            this.saveScriptBtn.Click += new System.EventHandler(this.saveScriptButton_Click);
            // 
            // saveRemoveRowBtn
            // 
            this.saveRemoveRowBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveRemoveRowBtn.Location = new System.Drawing.Point(249, 273);
            this.saveRemoveRowBtn.Name = "saveRemoveRowBtn";
            this.saveRemoveRowBtn.Size = new System.Drawing.Size(134, 23);
            this.saveRemoveRowBtn.TabIndex = 3;
            this.saveRemoveRowBtn.Text = "Remove selected row";
            this.saveRemoveRowBtn.UseVisualStyleBackColor = true;
            this.saveRemoveRowBtn.Click += new System.EventHandler(this.saveRemoveRowBtn_Click);
            // 
            // savAsBtn
            // 
            this.savAsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.savAsBtn.Location = new System.Drawing.Point(389, 273);
            this.savAsBtn.Name = "savAsBtn";
            this.savAsBtn.Size = new System.Drawing.Size(105, 23);
            this.savAsBtn.TabIndex = 4;
            this.savAsBtn.Text = "Save As";
            this.savAsBtn.UseVisualStyleBackColor = true;
            this.savAsBtn.Click += new System.EventHandler(this.savAsBtn_Click);
            // 
            // scriptBindingSource2
            // 
            this.scriptBindingSource2.DataSource = typeof(Iotool.ScriptView);
            // 
            // scriptBindingSource
            // 
            this.scriptBindingSource.DataSource = typeof(Iotool.ScriptView);
            // 
            // scriptBindingSource1
            // 
            this.scriptBindingSource1.DataSource = typeof(Iotool.ScriptView);
            // 
            // ScriptView
            // 
            this.ClientSize = new System.Drawing.Size(617, 304);
            this.Controls.Add(this.savAsBtn);
            this.Controls.Add(this.saveRemoveRowBtn);
            this.Controls.Add(this.saveScriptBtn);
            this.Controls.Add(this.scriptGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "ScriptView";
            this.Text = "Script editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScriptView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptBindingSource1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Replaced by SetScript and Clear. GetScriptList returns whichever instance is current, so
        /// a reference obtained earlier does not follow later replacements.
        /// </summary>
        private DataGridView m_dataGridView = new DataGridView();

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptView"/> class.
        /// </summary>
        /// <param name="dt">data table with the script.</param>
        public ScriptView(DataTable dt)
        {
            // Must run first, because SetDataTable uses the group box and the remove button that
            // it creates.
            InitializeComponent();
            SetDataTable(dt);
        }

        /// <summary>
        /// Expects a fresh grid each time: the handlers are added to m_dataGridView, so calling
        /// this twice on the same grid would attach them twice.
        /// </summary>
        void SetDataTable(DataTable dt)
        {
            // Stays disabled until ScriptCellEntered sees a selected row.
            saveRemoveRowBtn.Enabled = false;
            m_dataGridView.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewCellValueChanged);
            m_dataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(ScriptRowsAdded);
            m_dataGridView.CellEnter += new DataGridViewCellEventHandler(ScriptCellEntered);

            BindingSource bs = new BindingSource();

            bs.DataSource = dt;

            m_dataGridView.DataSource = bs;

            this.scriptGroupBox.Controls.Add(m_dataGridView);

            // Copying the group box's size and anchors makes the grid fill the box and resize with
            // the form.
            m_dataGridView.Size = this.scriptGroupBox.Size;
            m_dataGridView.Anchor = this.scriptGroupBox.Anchor;
            m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            m_dataGridView.EndEdit();
            m_dataGridView.Show();
        }

        /// <summary>
        /// Sets the script.
        /// </summary>
        /// <param name="dt"> A data table containing the script.</param>
        public void SetScript(DataTable dt)
        {
            // A new grid is created so the old grid's event handlers and binding are left behind.
            // The old grid is then dropped from the group box, and m_changed is not reset.
            m_dataGridView = new DataGridView();
            scriptGroupBox.Controls.Clear();
            SetDataTable(dt);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptView"/> class.
        /// </summary>
        public ScriptView()
        {
            InitializeComponent();
            // Only the value-changed handler is attached in this constructor, so cell entry and
            // added rows do not update the remove button here.
            m_dataGridView.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewCellValueChanged);
            this.scriptGroupBox.Controls.Add(m_dataGridView);

            m_dataGridView.Size = this.scriptGroupBox.Size;
            m_dataGridView.Anchor = this.scriptGroupBox.Anchor;


            // Now name the columns.
            m_dataGridView.Columns.Add(Iotool.Properties.Resources.InitXMLSignalName, Iotool.Properties.Resources.InitXMLSignalName);
            m_dataGridView.Columns.Add(Iotool.Properties.Resources.InitXMLOverrideValue, Iotool.Properties.Resources.InitXMLOverrideValue);
            m_dataGridView.Columns.Add(Iotool.Properties.Resources.InitXMLOverrideTime, Iotool.Properties.Resources.InitXMLOverrideTime);
            m_dataGridView.Columns.Add(Iotool.Properties.Resources.InitXMLStartTimeOffset, Iotool.Properties.Resources.InitXMLStartTimeOffset);
            m_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }


        /// <summary>
        /// Streamlines the script, i.e. removes the potential extra new row in the
        /// editor.
        /// </summary>
        public void FixScript()
        {
            // Removes the row just above the last one. For example, with RowCount 3, RemoveAt(1)
            // is called; with one row or none, nothing happens.
            if (m_dataGridView.RowCount > 1)
            {
                m_dataGridView.Rows.RemoveAt(m_dataGridView.RowCount - 2);
            }
        }

        /// <summary>
        /// Gets the script data table.
        /// </summary>
        /// <returns>  A data table containing the script</returns>
        public DataTable GetScriptDataTable()
        {
            return SetUpTableForSaving();
        }

        /// <summary>
        /// Gets the script list.
        /// </summary>
        /// <returns>A data grid view, representing the script</returns>
        public DataGridView GetScriptList()
        {
            return m_dataGridView;
        }


        private void savAsBtn_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void SaveAs()
        {
            // The table is built before the dialog opens, so it reflects the grid at the time the
            // button was clicked.
            DataTable dt = SetUpTableForSaving();
            try
            {
                scriptSaveFileDialog.AddExtension = true;
                scriptSaveFileDialog.DefaultExt = Iotool.Properties.Resources.XMLExt;
                scriptSaveFileDialog.Filter = Iotool.Properties.Resources.XMLFilter;
                // The dialog opens on the last file name, so a repeated Save As suggests the same
                // file.
                scriptSaveFileDialog.FileName = m_fileName;
                if (scriptSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Remember what file name the user chose
                    this.m_fileName = scriptSaveFileDialog.FileName;
                    // m_fileName is already updated when the write runs, so if WriteXml throws,
                    // the catch reports the error but the new name is still remembered.
                    dt.WriteXml(this.m_fileName);

                    // Now set the file name in the header.
                    this.Text = String.Format(Iotool.Properties.Resources.ScriptEditorHeaderText, Path.GetFileName(this.m_fileName));
                    m_changed = false;
                }
            }
            catch
            {
                MessageBox.Show(Iotool.Properties.Resources.ErrorScriptSave);
            }
        }

        /// <summary>
        /// Reads cells by position 0–3, so the grid's first four columns must be in the order
        /// signal name, override value, override time, start time offset. Every grid row, including
        /// the last, becomes a row of a table named "ToXml".
        /// </summary>
        private DataTable SetUpTableForSaving()
        {
            DataTable dTable = new DataTable("ToXml");
            dTable.Columns.Add(Iotool.Properties.Resources.InitXMLSignalName);
            dTable.Columns.Add(Iotool.Properties.Resources.InitXMLOverrideValue);
            dTable.Columns.Add(Iotool.Properties.Resources.InitXMLOverrideTime);
            dTable.Columns.Add(Iotool.Properties.Resources.InitXMLStartTimeOffset);

            for (int i = 0; i < m_dataGridView.Rows.Count; i++)
            {
                DataRow dRow = dTable.NewRow();
                dRow[Iotool.Properties.Resources.InitXMLSignalName] = m_dataGridView.Rows[i].Cells[0].Value;
                dRow[Iotool.Properties.Resources.InitXMLOverrideValue] = m_dataGridView.Rows[i].Cells[1].Value;
                dRow[Iotool.Properties.Resources.InitXMLOverrideTime] = m_dataGridView.Rows[i].Cells[2].Value;
                dRow[Iotool.Properties.Resources.InitXMLStartTimeOffset] = m_dataGridView.Rows[i].Cells[3].Value;
                dTable.Rows.Add(dRow);
            }

            return dTable;
        }

        private void saveScriptButton_Click(object sender, EventArgs e)
        {
            // Without a remembered file name there is nowhere to write, so the user is asked for
            // one.
            if (String.IsNullOrEmpty(this.m_fileName))
            {
                SaveAs();
                return;
            }

            DataTable dt = SetUpTableForSaving();

            try
            {
                scriptSaveFileDialog.AddExtension = true;
                scriptSaveFileDialog.DefaultExt = Iotool.Properties.Resources.XMLExt;
                scriptSaveFileDialog.Filter = Iotool.Properties.Resources.XMLFilter;
                // Writes straight to the remembered file without showing a dialog, overwriting its
                // contents.
                dt.WriteXml(this.m_fileName);
                Text = String.Format(Iotool.Properties.Resources.ScriptEditorHeaderText, Path.GetFileName(this.m_fileName));
                m_changed = false;
            }
            catch
            {
                MessageBox.Show(Iotool.Properties.Resources.ErrorScriptSave);
            }
        }

        private void saveRemoveRowBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The last grid row is never removed, and only the first selected row is removed
                // per click.
                if (m_dataGridView.SelectedRows.Count > 0 && m_dataGridView.SelectedRows[0].Index != m_dataGridView.Rows.Count - 1)
                {
                    m_dataGridView.Rows.RemoveAt(m_dataGridView.SelectedRows[0].Index);
                    // Disabled again until another cell is entered with a selection.
                    saveRemoveRowBtn.Enabled = false;
                }
            }
            catch
            {
                // Any exception from the removal shows the message asking the user to leave edit
                // mode.
                MessageBox.Show(Iotool.Properties.Resources.MakeSureNotInEditMode);
            }
        }

        void ScriptRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            saveRemoveRowBtn.Enabled = false;
        }

        void ScriptCellEntered(object sender, DataGridViewCellEventArgs e)
        {
            if (m_dataGridView.SelectedRows.Count > 0)
            {
                saveRemoveRowBtn.Enabled = true;
            }
            else
            {
                saveRemoveRowBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Clears the script in the view.
        /// </summary>
        /// <param name="dt"> previous dt, the dt in the editor before the clear.</param>
        public void Clear(DataTable dt)
        {
            m_dataGridView = new DataGridView();
            SetScript(dt);
        }

        internal void RemoveFocusFromGridView()
        {
            // Selecting the Save button takes keyboard focus off the grid.
            saveScriptBtn.Select();
        }

        internal void SetFileName(string fileName)
        {
            m_fileName = fileName;
        }

        void ScriptView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_changed)
            {
                // Answering No, or cancelling the Save As dialog, still lets the form close,
                // because e.Cancel is never set.
                if (MessageBox.Show("Do you want to save the script before closing?", "Save before closing?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.SaveAs();
                }

            }
        }

        private void DataGridViewCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the first change after a save adds the suffix; for example, "Script editor"
            // becomes "Script editor *" once, not once per edit.
            if (!m_changed)
            {
                this.Text = this.Text + " *";
            }

            m_changed = true;
        }
    }
}

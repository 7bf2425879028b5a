/*
 * Drives the I/O tool's main, filter and script windows against a plain signal table and checks
 * what the form shows against what SimIoPort holds. The constructor gives each test its own folder
 * with a six-signal table, points SIMIO_SIGNALS at it and deletes the settings file, and Dispose
 * closes every open form and deletes both again. Tests change a signal by rewriting its table
 * line, which SimIoPort's Refresh picks up. Overrides are checked through a new SimIoPort; its
 * signal list is static, so it sees what the form set. Rows are always found by the name in column
 * 2; column 0 is the tick, 1 the override value, 3 the value.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Iotool;
using Maximatecc.CaldaRex;
using Xunit;

public class IotoolTests : IDisposable
{
    /// <summary>
    /// Where MainForm keeps IoTool.xml: under /usr/share with MONO_IOMAP=all.
    /// </summary>
    static readonly string SettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\briberix\\CaldaRex\\IoTool\\IoTool.xml";
    /// <summary>
    /// The Guid gives each test a new table path, and Refresh builds new signals whenever the path
    /// differs from the last one read, so overrides and connections from one test never reach the
    /// next.
    /// </summary>
    readonly string m_folder = Path.Combine(Path.GetTempPath(), "iotool-" + Guid.NewGuid());
    readonly string m_signals;
    /// <summary>
    /// Set by each Start; Grid and Menu use it, so after the second Start in I13 they act on the
    /// new window.
    /// </summary>
    MainForm m_form;

    public IotoolTests()
    {
        Directory.CreateDirectory(m_folder);
        m_signals = Path.Combine(m_folder, "signals.txt");
        // Sizes of up to 4 bytes make SimIoPort store a whole number in BitConverter's byte order;
        // Operator_Message, at 16 bytes, is stored as ASCII text, which is why its binary and hex
        // columns read "N/A".
        File.WriteAllLines(m_signals, new[] {
            "Engine_Speed 4 1500",
            "Gear 1 3",
            "Operator_Message 16 System ready",
            "Brake_Pressure 2 20",
            "Door_Left_Open 1 0",
            "Door_Right_Open 1 1" });
        // Refresh reads this variable on each IoGetNumEntries, so it has to be set before the form
        // or any test first asks for the table.
        Environment.SetEnvironmentVariable("SIMIO_SIGNALS", m_signals);
        File.Delete(SettingsFile);
    }

    public void Dispose()
    {
        // ToArray copies the list first, since disposing forms removes them from
        // Application.OpenForms while the loop runs.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            form.Dispose();
        }
        Directory.Delete(m_folder, true);
        File.Delete(SettingsFile);
    }

    MainForm Start()
    {
        m_form = Ui.Show(new MainForm());
        // A row count above zero marks the table as loaded into the grid; tests read cells only
        // after that.
        Ui.WaitFor(() => Grid.RowCount > 0);
        return m_form;
    }

    static T Control<T>(Form form, string name) where T : Control
    {
        // Find searches nested controls too; Single throws when the name is missing or found
        // twice, so a renamed control fails the test at once.
        return (T)form.Controls.Find(name, true).Single();
    }

    CustomDataGridView Grid
    {
        // Looked up on each access rather than stored, so it follows m_form after a restart.
        get { return Control<CustomDataGridView>(m_form, "mainDataGridView"); }
    }

    void Menu(string item)
    {
        Ui.Get<ToolStripMenuItem>(m_form, item).PerformClick();
    }

    static DataGridViewRow Row(DataGridView grid, string name)
    {
        // Matching on the name instead of a row index keeps the helpers right after sorting and in
        // filter grids with their own order; Single throws for a name not shown.
        return grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == name);
    }

    static string Cell(DataGridView grid, string name, int column)
    {
        // Text signals are padded with zero bytes: "System ready" has 12 characters in a 16-byte
        // signal, so 4 trailing zeros are cut off here.
        return Convert.ToString(Row(grid, name).Cells[column].Value).TrimEnd('\0');
    }

    static string Value(DataGridView grid, string name)
    {
        return Cell(grid, name, 3);
    }

    static bool Ticked(DataGridView grid, string name)
    {
        // Convert.ToBoolean turns a null cell into false, so a tick box never set reads as not
        // ticked.
        return Convert.ToBoolean(Row(grid, name).Cells[0].Value);
    }

    /// <summary>
    /// Changes a value in the table, as the simulator would.
    /// </summary>
    void Simulate(string line)
    {
        // The trailing space in the match keeps a name from also replacing a longer name that
        // begins with it.
        string name = line.Split(' ')[0];
        File.WriteAllLines(m_signals, File.ReadAllLines(m_signals).Select(l => l.StartsWith(name + " ") ? line : l));
        // Refresh reads again only when path, write time or length changes; "Gear 1 3" becoming
        // "Gear 1 4" keeps the length, and two writes within the clock's resolution could keep the
        // time, so the time is pushed a second ahead.
        File.SetLastWriteTimeUtc(m_signals, DateTime.UtcNow.AddSeconds(1));
    }

    static bool IsOverridden(string name)
    {
        SimIoPort port = new SimIoPort();
        // IoConnect returns the signal's entry number, or -1 for an unknown name, for which
        // IoToolMasterOverrideIsEnabled gives 0; the size argument is not used by IoConnect.
        return port.IoToolMasterOverrideIsEnabled(port.IoConnect(name, 0)) == 1;
    }

    /// <summary>
    /// A click on a cell of the grid, in its active window.
    /// </summary>
    static void Click(CustomDataGridView grid, int column, string name)
    {
        Ui.Activate(grid.FindForm());
        // The cell is made current and put in edit mode before the content-click handler runs, as
        // a real click would do.
        grid.CurrentCell = grid[column, Row(grid, name).Index];
        grid.BeginEdit(false);
        Ui.Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(column, grid.CurrentCell.RowIndex));
    }

    /// <summary>
    /// Typing into the cell being edited, then Enter.
    /// </summary>
    static void Type(CustomDataGridView grid, string text)
    {
        // Editing is begun only when needed, since I2 types several times into the cell a single
        // Click opened.
        if (!grid.IsCurrentCellInEditMode)
        {
            grid.BeginEdit(false);
        }
        grid.EditingControl.Text = text;
        Ui.Activate(grid.FindForm());
        Ui.Call(grid, "ProcessDialogKey", Keys.Enter);
    }

    /// <summary>
    /// A right click on a cell: the button's down and up messages, through the grid's own handling.
    /// </summary>
    static void RightClick(CustomDataGridView grid, int column, string name)
    {
        Rectangle cell = grid.GetCellDisplayRectangle(column, Row(grid, name).Index, false);
        // The point is packed as y in the high 16 bits and x in the low 16, 5 pixels inside the
        // cell's corner; a cell at (100, 40) gives (45 << 16) | 105.
        IntPtr at = (IntPtr)((cell.Y + 5) << 16 | (cell.X + 5));
        foreach (int message in new[] { 0x204, 0x205 })
        {
            Ui.Call(grid, "WndProc", Message.Create(grid.Handle, message, IntPtr.Zero, at));
        }
    }

    static void Override(CustomDataGridView grid, string name, string value)
    {
        // Ticking opens the override cell of the row, which then receives the value.
        Click(grid, 0, name);
        Type(grid, value);
    }

    void CheckColumn(string item, bool isChecked)
    {
        CheckedListBox list = Control<CheckedListBox>(m_form, "checkedListBox1");
        // The item is selected first so that SelectedIndex gives its position for SetItemChecked.
        list.SelectedItem = item;
        list.SetItemChecked(list.SelectedIndex, isChecked);
    }

    FilterView Filter()
    {
        // Last, because each filter action opens another window and I6 ends with two open.
        return Application.OpenForms.OfType<FilterView>().Last();
    }

    static string[] Names(DataGridView grid)
    {
        // Sorted, so comparisons do not depend on the grid's row order.
        return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).OrderBy(n => n).ToArray();
    }

    ScriptView CreateScript(params string[][] lines)
    {
        Ui.Get<ToolStripMenuItem>(m_form, "toolStripMenuItem18").PerformClick();
        ScriptView editor = Application.OpenForms.OfType<ScriptView>().Single();
        DataGridView grid = editor.GetScriptList();
        foreach (string[] line in lines)
        {
            for (int column = 0; column < line.Length; column++)
            {
                // The name goes into the last, empty row; once it is entered that row becomes a
                // real row with a new empty one below, so the other fields go one row up. Empty
                // grid: RowCount 1, name in row 0, RowCount becomes 2, value in row 2 - 1 - 1 = 0.
                grid.CurrentCell = grid[column, grid.RowCount - 1 - (column == 0 ? 0 : 1)];
                grid.BeginEdit(false);
                grid.EditingControl.Text = line[column];
                grid.EndEdit();
            }
        }
        return editor;
    }

    /// <summary>
    /// A script file as Save writes it: the rows, then the editor's empty new row.
    /// </summary>
    string ScriptFile(params string[][] lines)
    {
        string file = Path.Combine(m_folder, "lines.xml");
        // Each string[] fills {0} to {3} as the format's argument array; the closing empty ToXml
        // is the editor's new row, so two lines load as three rows in I8.
        File.WriteAllText(file, "<DocumentElement>" + string.Concat(lines.Select(l =>
            string.Format("<ToXml><name>{0}</name><value>{1}</value><time>{2}</time><start_time_offset>{3}</start_time_offset></ToXml>", l))) +
            "<ToXml /></DocumentElement>");
        return file;
    }

    ScriptView LoadScript(string file)
    {
        Ui.Answer(() => Menu("toolStripMenuItem17"), file + "|Open");
        return Application.OpenForms.OfType<ScriptView>().Single();
    }

    Button ScriptButton
    {
        get { return Control<Button>(m_form, "scriptBtn"); }
    }

    [Fact]
    public void I1_StartListsEverySignalAndRestoresTheSettings()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
        // Checked holds positions in the column list, Binary 0, Hex 1, Max 2, Min 3, History 4, so
        // "1,4," restores Hex Value and History after the four fixed columns.
        File.WriteAllText(SettingsFile, "<Settings><Root><Left>40</Left><Top>30</Top><Width>560</Width><Height>420</Height>" +
                                        "<View>0</View><Checked>1,4,</Checked><MaxEntries>5000</MaxEntries></Root></Settings>");
        Start();

        Assert.Equal(new[] { "Brake_Pressure", "Door_Left_Open", "Door_Right_Open", "Engine_Speed", "Gear", "Operator_Message" }, Names(Grid));
        Assert.Equal("1500", Value(Grid, "Engine_Speed"));
        Assert.Equal("System ready", Value(Grid, "Operator_Message"));
        Assert.Equal(new Rectangle(40, 30, 560, 420), m_form.Bounds);
        Assert.Equal(new[] { "Hex Value", "History" }, Grid.Columns.Cast<DataGridViewColumn>().Skip(4).Select(c => c.Name));
        Assert.Equal("5000", Ui.Get<ToolStripComboBox>(m_form, "maxEntriesComboBox1").Text);

        Simulate("Gear 1 4");
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "4"));
    }

    [Fact]
    public void I2_TickingOpensTheOverrideCellAndTheValueOverridesTheSignal()
    {
        SimIoPort port = new SimIoPort();
        // Loads the table first; with no signals read yet, IoConnect would find nothing and return
        // -1.
        port.IoGetNumEntries();
        IOHandle door = port.IoConnect("Door_Right_Open", 1);
        port.IoToolMasterOverrideEnable(door);
        // An override set before Start has to appear in the grid as a tick with the value 7.
        port.IoToolMasterOverrideSetValue(door, new byte[] { 7 }, 1);
        Start();
        Assert.True(Ticked(Grid, "Door_Right_Open"));
        Assert.Equal("7", Cell(Grid, "Door_Right_Open", 1));

        Click(Grid, 0, "Gear");
        Assert.Equal("3", Cell(Grid, "Gear", 1));
        Assert.Equal(Row(Grid, "Gear").Cells[1], Grid.CurrentCell);
        Assert.True(Grid.IsCurrentCellInEditMode);

        Type(Grid, "5");
        Assert.True(IsOverridden("Gear"));
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "5"));

        // The override cell reads its input as hexadecimal, so "a" becomes 10.
        Type(Grid, "a");
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "10"));

        Type(Grid, "zz");
        // Input that is not a number is shown as "INVALID" and leaves the override on.
        Assert.Equal("INVALID", Cell(Grid, "Gear", 1));
        Assert.True(IsOverridden("Gear"));

        // A second click on the tick releases the override and the value goes back to the table's
        // 3.
        Click(Grid, 0, "Gear");
        Assert.False(IsOverridden("Gear"));
        Assert.Equal("", Cell(Grid, "Gear", 1));
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "3"));
    }

    [Fact]
    public void I3_OptionalColumnsAreAddedUpdatedAndRemoved()
    {
        Start();
        foreach (string column in new[] { "Binary Value", "Hex Value", "Max Value", "Min Value", "History" })
        {
            CheckColumn(column, true);
        }
        // Gear 3 in binary is "11", Engine_Speed 1500 in hex is "5dc".
        Assert.True(Ui.WaitFor(() => Cell(Grid, "Gear", 4) == "11" && Cell(Grid, "Engine_Speed", 5) == "5dc"));
        Assert.Equal("N/A", Cell(Grid, "Operator_Message", 4));
        Assert.Equal("N/A", Cell(Grid, "Operator_Message", 5));

        Simulate("Gear 1 9");
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "9"));
        Simulate("Gear 1 6");
        // After 3, 9 and 6 the Min column (7) holds 3, Max (6) holds 9 and Binary (4) holds 110;
        // History lists the values newest first.
        Assert.True(Ui.WaitFor(() => Cell(Grid, "Gear", 7) == "3" && Cell(Grid, "Gear", 4) == "110"));
        Assert.Equal("9", Cell(Grid, "Gear", 6));
        var history = ((DataGridViewComboBoxCell)Row(Grid, "Gear").Cells[8]).Items.Cast<string>().ToArray();
        Assert.Equal(new[] { "[6]", "[9]", "[3]" }, history.Select(h => h.Substring(h.IndexOf('['))));

        CheckColumn("Hex Value", false);
        Assert.DoesNotContain("Hex Value", Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
    }

    [Fact]
    public void I4_UpdateMenuSetsTheRefreshInterval()
    {
        Start();
        Menu("toolStripMenuItem13");
        Assert.Equal(500, Ui.Get<Timer>(m_form, "updateTimer").Interval);
        Menu("toolStripMenuItem6");
        Assert.Equal(10, Ui.Get<Timer>(m_form, "updateTimer").Interval);
    }

    [Fact]
    public void I5_FilterBasedOnSelectionShowsTheSelectedSignalsAndOverridesThere()
    {
        Start();
        Grid.ClearSelection();
        // Cells in two different columns select two rows, both of which the filter must show.
        Row(Grid, "Gear").Cells[2].Selected = true;
        Row(Grid, "Engine_Speed").Cells[3].Selected = true;
        Control<Button>(m_form, "filterBtn").PerformClick();

        CustomDataGridView grid = Filter().filterDataGridView;
        Assert.Equal(new[] { "Engine_Speed", "Gear" }, Names(grid));

        Override(grid, "Gear", "6");
        Assert.True(IsOverridden("Gear"));
        // An override made in the filter window must show in the main grid too, since both read
        // the same signal.
        Assert.True(Ui.WaitFor(() => Value(grid, "Gear") == "6" && Value(Grid, "Gear") == "6"));

        ContextMenuStrip digits = Ui.Get<ContextMenuStrip>(Filter(), "digitList");
        RightClick(grid, 3, "Engine_Speed");
        Assert.True(Ui.WaitFor(() => digits.Visible));
        digits.Items.Cast<ToolStripItem>().Single(item => item.Text == "Hex").PerformClick();
        Assert.True(Ui.WaitFor(() => Value(grid, "Engine_Speed") == "5dc"));
        Ui.Get<ToolStripMenuItem>(Filter(), "toolStripMenuItem2").PerformClick();
        // Gear, overridden to 6, reads "110" in binary.
        Assert.True(Ui.WaitFor(() => Value(grid, "Gear") == "110"));
        Ui.Get<ToolStripMenuItem>(Filter(), "msToolStripMenuItem5").PerformClick();
        Assert.Equal(500, Ui.Get<Timer>(Filter(), "filterTimer").Interval);
    }

    [Fact]
    public void I5_FilterWithoutSelectionOnlyTellsSo()
    {
        Start();
        Grid.ClearSelection();
        var seen = Ui.Answer(() => Menu("filterBasedOnSelectionToolStripMenuItem"), "OK");
        Assert.Equal("Filter: Please select some rows for filtering", seen.Single());
        Assert.Empty(Application.OpenForms.OfType<FilterView>());
    }

    [Fact]
    public void I6_FilterBasedOnStringMatchesNamesIgnoringCase()
    {
        Start();
        TextBox text = Control<TextBox>(m_form, "filterStringTextBox");
        Ui.WaitFor(() => text.Parent.Enabled);
        text.Text = "door";
        Ui.Call(m_form, "filterStringTextBox_KeyDown", text, new KeyEventArgs(Keys.Enter));
        Assert.Equal(new[] { "Door_Left_Open", "Door_Right_Open" }, Names(Filter().filterDataGridView));

        // Every name contains an "e" in some case, so this filter shows all six signals.
        text.Text = "E";
        Menu("filterBasedOnStringToolStripMenuItem");
        DataGridView all = Filter().filterDataGridView;
        Assert.Equal(Names(Grid), Names(all));
        Assert.True(Ui.WaitFor(() => Names(Grid).All(name => Value(all, name) == Value(Grid, name))));

        text.Text = "pump";
        var seen = Ui.Answer(() => Control<Button>(m_form, "filterStringBtn").PerformClick(), "OK");
        text.Text = "";
        seen.AddRange(Ui.Answer(() => Control<Button>(m_form, "filterStringBtn").PerformClick(), "OK"));
        Assert.Equal(new[] { "Filter: No signal name matched the filter string.", "Filter: Please input a string to filter on." }, seen);
        // Neither a string without matches nor an empty one opens a window, so the two from before
        // remain.
        Assert.Equal(2, Application.OpenForms.OfType<FilterView>().Count());
    }

    [Fact]
    public void I7_ScriptEditorCreatesSavesAndRemovesRows()
    {
        Start();
        ScriptView editor = CreateScript(new[] { "Gear", "7", "20", "0" }, new[] { "Door_Left_Open", "1", "10", "5" });
        DataGridView grid = editor.GetScriptList();
        Assert.Equal(new[] { "name", "value", "time", "start_time_offset" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
        Assert.EndsWith(" *", editor.Text);

        string file = Path.Combine(m_folder, "script.xml");
        Ui.Answer(() => Control<Button>(editor, "savAsBtn").PerformClick(), file + "|Save");
        Assert.Equal("Script Editor script.xml", editor.Text);
        DataSet saved = new DataSet();
        saved.ReadXml(file);
        Assert.Equal("Gear 7 20 0|Door_Left_Open 1 10 5", string.Join("|", saved.Tables["ToXml"].Rows.Cast<DataRow>().Take(2).Select(r => string.Join(" ", r.ItemArray))));

        grid.ClearSelection();
        grid.Rows[0].Selected = true;
        // Removing the first row leaves Door_Left_Open and the empty new row.
        Control<Button>(editor, "saveRemoveRowBtn").PerformClick();
        Assert.Equal("Door_Left_Open", grid[0, 0].Value);
        Assert.Equal(2, grid.RowCount);

        // The edit marks the script unsaved, so closing asks whether to save; "No" closes it
        // without saving.
        grid[2, 0].Value = "30";
        var seen = Ui.Answer(() => editor.Close(), "No");
        Assert.Equal("Save before closing?: Do you want to save the script before closing?", seen.Single());
        Assert.True(editor.IsDisposed);
    }

    [Fact]
    public void I8_LoadScriptOpensTheFileInTheEditor()
    {
        Start();
        CreateScript();
        ScriptView editor = LoadScript(ScriptFile(new[] { "Gear", "7", "20", "0" }, new[] { "Brake_Pressure", "90", "10", "5" }));

        DataGridView grid = editor.GetScriptList();
        Assert.Equal("Script Editor lines.xml", editor.Text);
        Assert.Equal(3, grid.RowCount);
        Assert.Equal(new object[] { "Brake_Pressure", "90", "10", "5" }, grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));

        // Editing a loaded script marks the title with " *".
        grid[2, 0].Value = "30";
        Assert.EndsWith(" *", editor.Text);
    }

    [Fact]
    public void I9_StartScriptOverridesEachSignalAfterItsOffsetForItsTimeThenReleasesIt()
    {
        Start();
        // One line: Gear overridden to 7 for time 15 after offset 4.
        LoadScript(ScriptFile(new[] { "Gear", "7", "15", "4" }));
        Ui.Activate(m_form);
        ScriptButton.PerformClick();

        Assert.StartsWith("Script in already running", ScriptButton.Text);
        // Right after start the offset has not yet run out, so Gear is not overridden.
        Assert.False(IsOverridden("Gear"));
        Assert.True(Ui.WaitFor(() => IsOverridden("Gear")));
        Assert.True(Ui.WaitFor(() => Ticked(Grid, "Gear") && Value(Grid, "Gear") == "7"));
        Assert.True(Ui.WaitFor(() => ScriptButton.Text == "Start Script"));
        Assert.False(IsOverridden("Gear"));
        Assert.False(Ticked(Grid, "Gear"));
        Assert.True(Ui.WaitFor(() => Value(Grid, "Gear") == "3"));
    }

    [Fact]
    public void I9_StartScriptWithoutScriptOrWithAnUnknownSignalTellsSo()
    {
        Start();
        var seen = Ui.Answer(() => ScriptButton.PerformClick(), "OK");
        LoadScript(ScriptFile(new[] { "Pump", "1", "1", "0" }));
        seen.AddRange(Ui.Answer(() => ScriptButton.PerformClick(), "OK"));

        // Without a loaded script the message has an empty title; a name not in the table gives
        // the second message.
        Assert.Equal(new[] { ": Please load script file.", "Script Notification: Invalid or unavailable signal name." }, seen);
    }

    [Fact]
    public void I10_ClearAllOverridesReleasesEveryOverrideInAllWindows()
    {
        Start();
        Grid.ClearSelection();
        Row(Grid, "Door_Right_Open").Cells[2].Selected = true;
        Control<Button>(m_form, "filterBtn").PerformClick();
        Override(Grid, "Gear", "5");
        // One override in each window, so clearing must reach both.
        Override(Filter().filterDataGridView, "Door_Right_Open", "0");
        Assert.True(IsOverridden("Gear") && IsOverridden("Door_Right_Open"));

        Menu("clearAllOverridesToolStripMenuItem");

        Assert.False(IsOverridden("Gear"));
        Assert.False(IsOverridden("Door_Right_Open"));
        Assert.False(Ticked(Grid, "Gear") || Ticked(Grid, "Door_Right_Open"));
        Assert.False(Ticked(Filter().filterDataGridView, "Door_Right_Open"));
    }

    [Fact]
    public void I11_DisconnectAllSignalsKeepsTheValuesAsTheyWere()
    {
        Start();
        var seen = Ui.Answer(() => Menu("disconnectAllSignalToolStripMenuItem"), "Yes");
        Assert.StartsWith("IoTool: Do you want to disconnect all Io signals?", seen.Single());

        // After IoDisconnectAll, IoRead leaves the buffer as it was, so the grid keeps 3 though
        // the table now says 8.
        Simulate("Gear 1 8");
        // Gives the form time to read again before the value is checked.
        Ui.WaitFor(() => false, 500);
        Assert.Equal("3", Value(Grid, "Gear"));
    }

    [Fact]
    public void I12_MaxEntriesKeepsAWholeNumberFrom1To100000()
    {
        Start();
        ComboBox box = Ui.Get<ToolStripComboBox>(m_form, "maxEntriesComboBox1").ComboBox;
        Action close = () => Ui.Call(m_form, "maxNumberOfIOEntriesToolStripMenuItem_DropDownClosed", null, EventArgs.Empty);

        box.Text = "500";
        var seen = Ui.Answer(close, "OK");
        Assert.Equal(500, Ui.Get<int>(m_form, "m_maxEntries"));

        // 0 is outside 1 to 100000; the form answers "Invalid input" and sets 100000.
        box.Text = "0";
        seen.AddRange(Ui.Answer(close, "OK"));
        Assert.Equal(100000, Ui.Get<int>(m_form, "m_maxEntries"));
        Assert.Equal("100000", box.Text);

        seen.AddRange(Ui.Answer(() => box.Text = "5x", "OK"));
        Assert.Equal(new[] { "Max number of I/O signals changed", "Invalid input", "Invalid input" }, seen.Select(m => m.Substring(0, m.IndexOf(':'))));
        Assert.Equal("Invalid input: Change is not accepted! Input is not an Integer.", seen[2]);
    }

    [Fact]
    public void I13_ClosingWritesTheSettingsThatTheNextStartReads()
    {
        Start();
        CheckColumn("Min Value", true);
        ComboBox box = Ui.Get<ToolStripComboBox>(m_form, "maxEntriesComboBox1").ComboBox;
        box.Text = "700";
        Ui.Answer(() => Ui.Call(m_form, "maxNumberOfIOEntriesToolStripMenuItem_DropDownClosed", null, EventArgs.Empty), "OK");
        m_form.Size = new Size(520, 470);
        m_form.Close();

        DataSet settings = new DataSet();
        settings.ReadXml(SettingsFile);
        DataRow row = settings.Tables[0].Rows[0];
        // "3," is Min Value's position in the column list.
        Assert.Equal(new[] { "3,", "700", "520", "470" }, new[] { "Checked", "MaxEntries", "Width", "Height" }.Select(c => row[c].ToString()));

        Start();
        Assert.Equal("Min Value", Grid.Columns[4].Name);
        Assert.Equal(new Size(520, 470), m_form.Size);
    }

    [Fact]
    public void I14_HelpAboutShowsNameAndVersion()
    {
        Start();
        var seen = Ui.Answer(() => Menu("toolStripMenuItem16"), "OK");
        Assert.Equal("About: I/O Tool (v1.2.2.2)", seen.Single());
    }

    [Fact]
    public void I15_FileCloseClosesTheWindow()
    {
        Start();
        Menu("toolStripMenuItem4");
        Assert.True(m_form.IsDisposed);
    }

    [Fact]
    public void I16_AfterSortingAnOverrideReachesTheSignalNamedOnTheRow()
    {
        Start();
        CheckColumn("Max Value", true);
        // A click on the header of column 2 sorts by name, moving rows away from their table
        // order.
        Ui.Call(Grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(2, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        Assert.Equal("Brake_Pressure", Grid[2, 0].Value);

        // After sorting, the override must reach Door_Left_Open itself and not the signal whose
        // entry number matches the row's new position.
        Override(Grid, "Door_Left_Open", "1");

        Assert.True(IsOverridden("Door_Left_Open"));
        Assert.False(IsOverridden("Gear") || IsOverridden("Engine_Speed") || IsOverridden("Brake_Pressure"));
        Assert.True(Ui.WaitFor(() => Value(Grid, "Door_Left_Open") == "1" && Value(Grid, "Engine_Speed") == "1500"));
        // With only Max Value added, column 4 is Max; Door_Right_Open holds 1 in the table.
        Assert.True(Ui.WaitFor(() => Cell(Grid, "Door_Right_Open", 4) == "1"));
        Assert.False(Row(Grid, "Door_Right_Open").Cells[0].ReadOnly);
        // The tick of the text signal is read-only, unlike that of a number signal.
        Assert.True(Row(Grid, "Operator_Message").Cells[0].ReadOnly);
    }
}

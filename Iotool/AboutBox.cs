/*
 * Builds a fixed-size About dialog showing the application header text; its OK button, also bound
 * to Enter, returns DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Iotool {

/// <summary>
/// The About box of Help → About: the program's name and version, and an OK button.
/// </summary>
public class AboutBox : Form {
    private Label nameLabel;
    private Button okButton;

    public AboutBox()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.nameLabel = new Label();
        this.okButton = new Button();
        this.SuspendLayout();
        //
        // nameLabel
        //
        this.nameLabel.Location = new Point(12, 20);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new Size(236, 20);
        this.nameLabel.Text = Iotool.Properties.Resources.ApplicationHeaderText;
        this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
        //
        // okButton
        //
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(92, 56);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(75, 23);
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        //
        // AboutBox
        //
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(260, 92);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutBox";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "About";
        this.ResumeLayout(false);
    }
}
}

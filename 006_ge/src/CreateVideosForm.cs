/*
 * Shows a fixed dialog where the user picks a system and a recording length, then records the
 * choice in public flags. On load the seconds list is matched against the stored
 * VideoCapture/Seconds value (default 45). Changing the selection writes the new value into the
 * config store at once and sets SettingsChanged. The All games, Individual game and Cancel buttons
 * call Save only when that flag is set. Only Cancel closes the form and sets the global close
 * request; the other buttons just set flags and leave the form open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
public partial class CreateVideosForm : global::System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Backing fields for the control properties below. Only assigning through those properties
	/// attaches the Click and SelectedIndexChanged handlers, so the fields should not be set
	/// directly.
	/// </summary>
	private Label _CleanupHelper, _DriverNoticeLabel, _StatusLabel, _SecondsLabel;
	private ComboBox _SystemComboBox, _SecondsComboBox;
	private Button _AllGamesButton, _CancelButton, _IndividualGameButton, _OpenFolderButton;
	private CheckBox _LowResCheckBox;

	/// <summary>What the user chose; read by the caller once the dialog acts.</summary>
	public bool StartRequested, IndividualGame, OpenFolder;

	/// <summary>
	/// Becomes true whenever SelectedIndexChanged fires, and the Load handler's own selection fires
	/// it. So after loading a stored value that matches an entry, the flag is already true and any
	/// button that checks it will save.
	/// </summary>
	private bool SettingsChanged;

	/// <summary>
	/// The three flags start false, so a dialog left without pressing a start button reports no
	/// request. InitializeComponent builds the controls through the properties, which hooks up the
	/// handlers.
	/// </summary>
	public CreateVideosForm()
	{
		base.Load += new System.EventHandler(this.CreateVideosForm_Load);

		this.StartRequested = false;
		this.IndividualGame = false;
		this.OpenFolder = false;

		this.InitializeComponent();
	}

	/// <summary>
	/// The components container is released only on an explicit dispose. The base disposal runs in
	/// finally, so it still happens if that release throws.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && this.components is not null)
				this.components.Dispose();
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Each seconds entry holds a caption and, after the '|', a number of seconds; Load and the
	/// change handler read only the part after the bar, e.g. the "1 minute" entry yields "60".
	/// ControlBox is off, so the form has no title-bar close button and is left through its
	/// buttons.
	/// </summary>
	private void InitializeComponent()
	{
		this.CleanupHelper = new System.Windows.Forms.Label();
		this.SystemComboBox = new System.Windows.Forms.ComboBox();
		this.DriverNoticeLabel = new System.Windows.Forms.Label();
		this.AllGamesButton = new System.Windows.Forms.Button();
		this.CancelButton = new System.Windows.Forms.Button();
		this.StatusLabel = new System.Windows.Forms.Label();
		this.LowResCheckBox = new System.Windows.Forms.CheckBox();
		this.SecondsLabel = new System.Windows.Forms.Label();
		this.SecondsComboBox = new System.Windows.Forms.ComboBox();
		this.IndividualGameButton = new System.Windows.Forms.Button();
		this.OpenFolderButton = new System.Windows.Forms.Button();
		base.SuspendLayout();

		this.CleanupHelper.AutoSize = true;
		this.CleanupHelper.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.CleanupHelper.Location = new System.Drawing.Point(27, 29);
		this.CleanupHelper.Name = "Label1";
		this.CleanupHelper.Size = new System.Drawing.Size(187, 20);
		this.CleanupHelper.TabIndex = 0;
		this.CleanupHelper.Text = "Create videos for system:";

		this.SystemComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.SystemComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.SystemComboBox.FormattingEnabled = true;
		this.SystemComboBox.Location = new System.Drawing.Point(32, 76);
		this.SystemComboBox.Name = "ComboBox1";
		this.SystemComboBox.Size = new System.Drawing.Size(524, 28);
		this.SystemComboBox.TabIndex = 1;

		this.DriverNoticeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.DriverNoticeLabel.Location = new System.Drawing.Point(27, 137);
		this.DriverNoticeLabel.Name = "Label2";
		this.DriverNoticeLabel.Size = new System.Drawing.Size(529, 70);
		this.DriverNoticeLabel.TabIndex = 2;
		this.DriverNoticeLabel.Text = "Edit video recording in settings to change driver capture:";
		this.DriverNoticeLabel.Visible = false;

		this.AllGamesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.AllGamesButton.Location = new System.Drawing.Point(32, 323);
		this.AllGamesButton.Name = "Button1";
		this.AllGamesButton.Size = new System.Drawing.Size(169, 54);
		this.AllGamesButton.TabIndex = 3;
		this.AllGamesButton.Text = "All games";
		this.AllGamesButton.UseVisualStyleBackColor = true;

		this.CancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.CancelButton.Location = new System.Drawing.Point(387, 323);
		this.CancelButton.Name = "Button2";
		this.CancelButton.Size = new System.Drawing.Size(169, 54);
		this.CancelButton.TabIndex = 4;
		this.CancelButton.Text = "Cancel";
		this.CancelButton.UseVisualStyleBackColor = true;

		this.StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.StatusLabel.Location = new System.Drawing.Point(27, 208);
		this.StatusLabel.Name = "lblstatus";
		this.StatusLabel.Size = new System.Drawing.Size(529, 45);
		this.StatusLabel.TabIndex = 5;

		this.LowResCheckBox.AutoSize = true;
		this.LowResCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.LowResCheckBox.Location = new System.Drawing.Point(32, 206);
		this.LowResCheckBox.Name = "CheckBox1";
		this.LowResCheckBox.Size = new System.Drawing.Size(193, 24);
		this.LowResCheckBox.TabIndex = 6;
		this.LowResCheckBox.Text = "Switch to low resolution";
		this.LowResCheckBox.UseVisualStyleBackColor = true;
		this.LowResCheckBox.Visible = false;

		this.SecondsLabel.AutoSize = true;
		this.SecondsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.SecondsLabel.Location = new System.Drawing.Point(27, 269);
		this.SecondsLabel.Name = "Label3";
		this.SecondsLabel.Size = new System.Drawing.Size(143, 20);
		this.SecondsLabel.TabIndex = 7;
		this.SecondsLabel.Text = "Seconds to record:";

		this.SecondsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.SecondsComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.SecondsComboBox.FormattingEnabled = true;
		this.SecondsComboBox.Items.AddRange(new object[]
		{
			"10 seconds                                                                                          |10",
			"15 seconds                                                                                          |15",
			"20 seconds                                                                                          |20",
			"25 seconds                                                                                         |25",
			"30 seconds                                                                                        |30",
			"45 seconds                                                                                       |45",
			"1 minute                                                                                          |60",
			"1 minute 30 seconds                                                                       |90",
			"2 minutes                                                                                          |120",
			"2 minutes 30 seconds                                                                        |150",
			"3 minutes                                                                                          |180",
			"3 minutes 30 seconds                                                                        |210",
			"4 minutes                                                                                           |240"
		});
		this.SecondsComboBox.Location = new System.Drawing.Point(224, 266);
		this.SecondsComboBox.Name = "ComboSeconds";
		this.SecondsComboBox.Size = new System.Drawing.Size(332, 28);
		this.SecondsComboBox.TabIndex = 8;

		this.IndividualGameButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.IndividualGameButton.Location = new System.Drawing.Point(210, 323);
		this.IndividualGameButton.Name = "Button3";
		this.IndividualGameButton.Size = new System.Drawing.Size(169, 54);
		this.IndividualGameButton.TabIndex = 9;
		this.IndividualGameButton.Text = "Individual game";
		this.IndividualGameButton.UseVisualStyleBackColor = true;

		this.OpenFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.OpenFolderButton.Location = new System.Drawing.Point(31, 176);
		this.OpenFolderButton.Name = "Button4";
		this.OpenFolderButton.Size = new System.Drawing.Size(169, 54);
		this.OpenFolderButton.TabIndex = 10;
		this.OpenFolderButton.Text = "Open video folder";
		this.OpenFolderButton.UseVisualStyleBackColor = true;
		this.OpenFolderButton.Visible = false;

		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(598, 400);
		base.ControlBox = false;
		base.Controls.Add(this.OpenFolderButton);
		base.Controls.Add(this.IndividualGameButton);
		base.Controls.Add(this.SecondsComboBox);
		base.Controls.Add(this.SecondsLabel);
		base.Controls.Add(this.LowResCheckBox);
		base.Controls.Add(this.StatusLabel);
		base.Controls.Add(this.CancelButton);
		base.Controls.Add(this.AllGamesButton);
		base.Controls.Add(this.DriverNoticeLabel);
		base.Controls.Add(this.SystemComboBox);
		base.Controls.Add(this.CleanupHelper);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "frmCreateVideos";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Create Game Videos";
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	internal virtual global::System.Windows.Forms.Label CleanupHelper
	{
		get => this._CleanupHelper;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._CleanupHelper = value;
	}

	internal virtual global::System.Windows.Forms.ComboBox SystemComboBox
	{
		get => this._SystemComboBox;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._SystemComboBox = value;
	}

	internal virtual global::System.Windows.Forms.Label DriverNoticeLabel
	{
		get => this._DriverNoticeLabel;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._DriverNoticeLabel = value;
	}

	/// <summary>
	/// The setter moves the Click handler from the old button to the new one, so swapping the
	/// control never leaves the handler attached to both buttons or to neither.
	/// </summary>
	internal virtual global::System.Windows.Forms.Button AllGamesButton
	{
		get => this._AllGamesButton;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// A new delegate for the same method and target compares equal to the one added
			// earlier, so -= removes that earlier subscription.
			var handler = new System.EventHandler(this.AllGamesButton_Click);
			global::System.Windows.Forms.Button current = this._AllGamesButton;
			if (current is not null)
				current.Click -= handler;
			this._AllGamesButton = value;
			current = this._AllGamesButton;
			if (current is not null)
				current.Click += handler;
		}
	}

	internal virtual global::System.Windows.Forms.Button CancelButton
	{
		get => this._CancelButton;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			var handler = new System.EventHandler(this.CancelButton_Click);
			global::System.Windows.Forms.Button current = this._CancelButton;
			if (current is not null)
				current.Click -= handler;
			this._CancelButton = value;
			current = this._CancelButton;
			if (current is not null)
				current.Click += handler;
		}
	}

	internal virtual global::System.Windows.Forms.Label StatusLabel
	{
		get => this._StatusLabel;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._StatusLabel = value;
	}

	internal virtual global::System.Windows.Forms.CheckBox LowResCheckBox
	{
		get => this._LowResCheckBox;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._LowResCheckBox = value;
	}

	internal virtual global::System.Windows.Forms.Label SecondsLabel
	{
		get => this._SecondsLabel;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set => this._SecondsLabel = value;
	}

	/// <summary>
	/// Same handler swap as the buttons, here for SelectedIndexChanged, which is what saves the
	/// chosen length.
	/// </summary>
	internal virtual global::System.Windows.Forms.ComboBox SecondsComboBox
	{
		get => this._SecondsComboBox;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			var handler = new System.EventHandler(this.SecondsComboBox_SelectedIndexChanged);
			global::System.Windows.Forms.ComboBox current = this._SecondsComboBox;
			if (current is not null)
				current.SelectedIndexChanged -= handler;
			this._SecondsComboBox = value;
			current = this._SecondsComboBox;
			if (current is not null)
				current.SelectedIndexChanged += handler;
		}
	}

	internal virtual global::System.Windows.Forms.Button IndividualGameButton
	{
		get => this._IndividualGameButton;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			var handler = new System.EventHandler(this.IndividualGameButton_Click);
			global::System.Windows.Forms.Button current = this._IndividualGameButton;
			if (current is not null)
				current.Click -= handler;
			this._IndividualGameButton = value;
			current = this._IndividualGameButton;
			if (current is not null)
				current.Click += handler;
		}
	}

	internal virtual global::System.Windows.Forms.Button OpenFolderButton
	{
		get => this._OpenFolderButton;
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			var handler = new System.EventHandler(this.OpenFolderButton_Click);
			global::System.Windows.Forms.Button current = this._OpenFolderButton;
			if (current is not null)
				current.Click -= handler;
			this._OpenFolderButton = value;
			current = this._OpenFolderButton;
			if (current is not null)
				current.Click += handler;
		}
	}

	/// <summary>
	/// Walks the items in order and selects the first one whose number after '|' equals the stored
	/// seconds. For example, a stored 90 selects "1 minute 30 seconds". A value with no matching
	/// entry, such as 50, leaves nothing selected.
	/// </summary>
	private void CreateVideosForm_Load(object sender, System.EventArgs e)
	{
		int seconds = global::AppState.ConfigStore.GetInt("VideoCapture", "Seconds", 45);
		int last = System.Convert.ToInt32(this.SecondsComboBox.Items.Count) - 1;
		int index = 0;
		while (index <= last)
		{
			// Every entry contains a '|', so element 1 of the split always exists. The comparison
			// is on text, so "45" must match exactly.
			if (global::StringCompare.Compare(global::StringUtil.Split(System.Convert.ToString(this.SecondsComboBox.Items[index]), "|")[1], seconds.ToString(), false) == 0)
			{
				this.SecondsComboBox.SelectedIndex = index;
				return;
			}
			System.Threading.Interlocked.Increment(ref index);
		}
	}

	/// <summary>
	/// Sets the global close request before closing, and saves a changed length first, so the new
	/// value is not lost on cancel.
	/// </summary>
	private void CancelButton_Click(object sender, System.EventArgs e)
	{
		global::AppState.CloseRequested = true;

		if (this.SettingsChanged)
			global::AppState.ConfigStore.Save();

		base.Close();
	}

	/// <summary>
	/// Marks a run over every game of the chosen system and saves a changed length, but leaves the
	/// form open.
	/// </summary>
	private void AllGamesButton_Click(object sender, System.EventArgs e)
	{
		this.StartRequested = true;

		if (this.SettingsChanged)
			global::AppState.ConfigStore.Save();
	}

	/// <summary>
	/// Copies the text after '|' of the selected entry into the store. The value only persists when
	/// a button handler later calls Save.
	/// </summary>
	private void SecondsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		global::AppState.ConfigStore.SetValue("VideoCapture", "Seconds", global::StringUtil.Split(this.SecondsComboBox.Items[this.SecondsComboBox.SelectedIndex].ToString(), "|")[1]);
		this.SettingsChanged = true;
	}

	/// <summary>
	/// Sets StartRequested and IndividualGame together, so a start request can tell a single-game
	/// run from an all-games run.
	/// </summary>
	private void IndividualGameButton_Click(object sender, System.EventArgs e)
	{
		this.StartRequested = true;
		this.IndividualGame = true;

		if (this.SettingsChanged)
			global::AppState.ConfigStore.Save();
	}

	/// <summary>
	/// Sets StartRequested together with OpenFolder, so the request to open the folder also counts
	/// as a start request. This button does not save a changed length.
	/// </summary>
	private void OpenFolderButton_Click(object sender, System.EventArgs e)
	{
		this.OpenFolder = true;
		this.StartRequested = true;
	}
}

/*
 * Shows a live status window for a collection of file-sync commands: a top grid lists one row per
 * command, and a lower grid lists named values for the row selected above. Every five seconds, and
 * whenever the form is activated, the refresh handler empties an in-memory data set and refills it
 * from the collection passed in through SetMonitorReference, which therefore has to be set before
 * the form is shown. The two tables are joined on the local path, so the details grid follows the
 * main grid's selection through the relation. The button sets the selected file's write time to
 * now and asks the collection to sync that command by calling its public SyncCommand method
 * through reflection.
 */
namespace TelreNor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Dorneno.DornenoSec;
    using System.Data;
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// Summary description for frmStatus.
    /// </summary>
    [ComVisible(false)]
    public class frmStatus : Form
    {
        private System.ComponentModel.IContainer components;
        private Timer tmrRefresh;
        private Button btnOK;
        private DataSet dsMonitor;
        private DataTable dtMain;
        private DataColumn dcLocalPath;
        private DataColumn dcStatus;
        private DataTable dtDetails;
        private DataColumn dcVar;
        private DataColumn dcValue;
        private DataColumn dcDetailsLocalPath;
        private DataGrid dgrMain;
        private DataGrid dgrDetails;
        private DataColumn dcFileName;

        /// <summary>
        /// The collection is read on every refresh and by the button; each element is treated as a
        /// clsDDCCommand, and the collection's runtime type is the one searched for SyncCommand.
        /// </summary>
        public CollectionBase m_ddcMonitor;
        /// <summary>
        /// Caches the reflection lookup so the search runs only once; while the collection has no
        /// such method it stays null, and the lookup repeats on each click.
        /// </summary>
        private MethodInfo m_miSyncCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmStatus"/> class.
        /// </summary>
        public frmStatus()
        {
            //
            // Required for Windows Form Designer support
            //
            try
            {
                // The grid styles need the grids that InitializeComponent creates, so the two
                // format calls must follow it; a failure is logged and the form is still
                // constructed.
                InitializeComponent();
                FormatMainGrid();
                FormatDetailsGrid();
            }
            catch (Exception errExc)
            {
                clsDDCTrace.LogError("frmStatus", errExc);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
            GC.Collect();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resource = new ResourceManager(typeof (frmStatus));
            this.btnOK = new System.Windows.Forms.Button();
            this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
            this.dsMonitor = new System.Data.DataSet();
            this.dtMain = new System.Data.DataTable();
            this.dcLocalPath = new System.Data.DataColumn();
            this.dcStatus = new System.Data.DataColumn();
            this.dcFileName = new System.Data.DataColumn();
            this.dtDetails = new System.Data.DataTable();
            this.dcVar = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.dcDetailsLocalPath = new System.Data.DataColumn();
            this.dgrMain = new System.Windows.Forms.DataGrid();
            this.dgrDetails = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize) (this.dsMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.dtMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.dtDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.dgrMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.dgrDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription =
                ((string) (resource.GetObject("btnOK.AccessibleDescription")));
            this.btnOK.AccessibleName = ((string) (resource.GetObject("btnOK.AccessibleName")));
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) (resource.GetObject("btnOK.Anchor")));
            this.btnOK.BackColor = Color.LightSteelBlue;
            this.btnOK.BackgroundImage = ((System.Drawing.Image) (resource.GetObject("btnOK.BackgroundImage")));
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle) (resource.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool) (resource.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle) (resource.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font) (resource.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image) (resource.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment) (resource.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int) (resource.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode) (resource.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point) (resource.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft =
                ((System.Windows.Forms.RightToLeft) (resource.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size) (resource.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int) (resource.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = resource.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment) (resource.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool) (resource.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Enabled = true;
            this.tmrRefresh.Interval = 5000;
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // dsMonitor
            // 
            this.dsMonitor.DataSetName = "Monitor";
            this.dsMonitor.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsMonitor.Relations.AddRange(
                new System.Data.DataRelation[]{new System.Data.DataRelation("Relation", "MAIN", "DETAILS", new string[1]{"LOCALPATH"}, new string[1]{"LOCALPATH"}, false)});
            this.dsMonitor.Tables.AddRange(
                new System.Data.DataTable[]{
                                               this.dtMain,
                                               this.dtDetails});
            // 
            // dtMain
            // 
            this.dtMain.Columns.AddRange(
                new System.Data.DataColumn[]{
                                                this.dcLocalPath,
                                                this.dcStatus,
                                                this.dcFileName});
            this.dtMain.Constraints.AddRange(
                new System.Data.Constraint[]{new System.Data.UniqueConstraint("Constraint1", new string[1]{"LOCALPATH"}, true)});
            this.dtMain.PrimaryKey = new System.Data.DataColumn[]{this.dcLocalPath};
            this.dtMain.TableName = "MAIN";
            // 
            // dcLocalPath
            // 
            this.dcLocalPath.AllowDBNull = false;
            this.dcLocalPath.ColumnName = "LOCALPATH";
            // 
            // dcStatus
            // 
            this.dcStatus.Caption = "Status";
            this.dcStatus.ColumnName = "STATUS";
            // 
            // dcFileName
            // 
            this.dcFileName.Caption = "File Name";
            this.dcFileName.ColumnName = "FILENAME";
            // 
            // dtDetails
            // 
            this.dtDetails.Columns.AddRange(
                new System.Data.DataColumn[]{
                                                this.dcVar,
                                                this.dcValue,
                                                this.dcDetailsLocalPath});
            this.dtDetails.Constraints.AddRange(
                new System.Data.Constraint[]
                    {new System.Data.UniqueConstraint("Constraint1", new string[2]{"LOCALPATH", "VAR"}, true), new System.Data.ForeignKeyConstraint("Details", "MAIN", new string[1]{"LOCALPATH"}, new string[1]{"LOCALPATH"}, System.Data.AcceptRejectRule.None, System.Data.Rule.None, System.Data.Rule.None)});
            this.dtDetails.PrimaryKey = new System.Data.DataColumn[]
                                            {this.dcDetailsLocalPath, this.dcVar};
            this.dtDetails.TableName = "DETAILS";
            // 
            // dcVar
            // 
            this.dcVar.AllowDBNull = false;
            this.dcVar.Caption = "Variable";
            this.dcVar.ColumnName = "VAR";
            // 
            // dcValue
            // 
            this.dcValue.Caption = "Value";
            this.dcValue.ColumnName = "VALUE";
            // 
            // dcDetailsLocalPath
            // 
            this.dcDetailsLocalPath.AllowDBNull = false;
            this.dcDetailsLocalPath.Caption = "Local Path";
            this.dcDetailsLocalPath.ColumnName = "LOCALPATH";
            // 
            // dgrMain
            // 
            this.dgrMain.AccessibleDescription =
                ((string) (resource.GetObject("dgrMain.AccessibleDescription")));
            this.dgrMain.AccessibleName = ((string) (resource.GetObject("dgrMain.AccessibleName")));
            this.dgrMain.Anchor = ((System.Windows.Forms.AnchorStyles) (resource.GetObject("dgrMain.Anchor")));
            this.dgrMain.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgrMain.BackgroundImage = ((System.Drawing.Image) (resource.GetObject("dgrMain.BackgroundImage")));
            this.dgrMain.CaptionFont = ((System.Drawing.Font) (resource.GetObject("dgrMain.CaptionFont")));
            this.dgrMain.CaptionText = resource.GetString("dgrMain.CaptionText");
            this.dgrMain.ColumnHeadersVisible = false;
            this.dgrMain.DataMember = "";
            this.dgrMain.Dock = ((System.Windows.Forms.DockStyle) (resource.GetObject("dgrMain.Dock")));
            this.dgrMain.Enabled = ((bool) (resource.GetObject("dgrMain.Enabled")));
            this.dgrMain.Font = ((System.Drawing.Font) (resource.GetObject("dgrMain.Font")));
            this.dgrMain.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgrMain.ImeMode = ((System.Windows.Forms.ImeMode) (resource.GetObject("dgrMain.ImeMode")));
            this.dgrMain.Location = ((System.Drawing.Point) (resource.GetObject("dgrMain.Location")));
            this.dgrMain.Name = "dgrMain";
            this.dgrMain.ParentRowsVisible = false;
            this.dgrMain.PreferredColumnWidth = 150;
            this.dgrMain.ReadOnly = true;
            this.dgrMain.RightToLeft = ((System.Windows.Forms.RightToLeft) (resource.GetObject("dgrMain.RightToLeft")));
            this.dgrMain.RowHeaderWidth = 15;
            this.dgrMain.Size = ((System.Drawing.Size) (resource.GetObject("dgrMain.Size")));
            this.dgrMain.TabIndex = ((int) (resource.GetObject("dgrMain.TabIndex")));
            this.dgrMain.Visible = ((bool) (resource.GetObject("dgrMain.Visible")));
            // 
            // dgrDetails
            // 
            this.dgrDetails.AccessibleDescription =
                ((string) (resource.GetObject("dgrDetails.AccessibleDescription")));
            this.dgrDetails.AccessibleName = ((string) (resource.GetObject("dgrDetails.AccessibleName")));
            this.dgrDetails.Anchor =
                ((System.Windows.Forms.AnchorStyles) (resource.GetObject("dgrDetails.Anchor")));
            this.dgrDetails.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgrDetails.BackgroundImage =
                ((System.Drawing.Image) (resource.GetObject("dgrDetails.BackgroundImage")));
            this.dgrDetails.CaptionFont = ((System.Drawing.Font) (resource.GetObject("dgrDetails.CaptionFont")));
            this.dgrDetails.CaptionText = resource.GetString("dgrDetails.CaptionText");
            this.dgrDetails.ColumnHeadersVisible = false;
            this.dgrDetails.DataMember = "";
            this.dgrDetails.Dock = ((System.Windows.Forms.DockStyle) (resource.GetObject("dgrDetails.Dock")));
            this.dgrDetails.Enabled = ((bool) (resource.GetObject("dgrDetails.Enabled")));
            this.dgrDetails.Font = ((System.Drawing.Font) (resource.GetObject("dgrDetails.Font")));
            this.dgrDetails.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgrDetails.ImeMode = ((System.Windows.Forms.ImeMode) (resource.GetObject("dgrDetails.ImeMode")));
            this.dgrDetails.Location = ((System.Drawing.Point) (resource.GetObject("dgrDetails.Location")));
            this.dgrDetails.Name = "dgrDetails";
            this.dgrDetails.ParentRowsVisible = false;
            this.dgrDetails.PreferredColumnWidth = 150;
            this.dgrDetails.ReadOnly = true;
            this.dgrDetails.RightToLeft =
                ((System.Windows.Forms.RightToLeft) (resource.GetObject("dgrDetails.RightToLeft")));
            this.dgrDetails.RowHeadersVisible = false;
            this.dgrDetails.Size = ((System.Drawing.Size) (resource.GetObject("dgrDetails.Size")));
            this.dgrDetails.TabIndex = ((int) (resource.GetObject("dgrDetails.TabIndex")));
            this.dgrDetails.Visible = ((bool) (resource.GetObject("dgrDetails.Visible")));
            // 
            // frmStatus
            // 
            this.AccessibleDescription =
                ((string) (resource.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string) (resource.GetObject("$this.AccessibleName")));
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size) (resource.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool) (resource.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size) (resource.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size) (resource.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image) (resource.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size) (resource.GetObject("$this.ClientSize")));
            this.Controls.Add(this.dgrMain);
            this.Controls.Add(this.dgrDetails);
            this.Controls.Add(this.btnOK);
            this.Enabled = ((bool) (resource.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font) (resource.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon) (resource.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode) (resource.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point) (resource.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size) (resource.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size) (resource.GetObject("$this.MinimumSize")));
            this.Name = "frmStatus";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft) (resource.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition) (resource.GetObject("$this.StartPosition")));
            this.Text = resource.GetString("$this.Text");
            this.Activated += new System.EventHandler(this.tmrRefresh_Tick);
            ((System.ComponentModel.ISupportInitialize) (this.dsMonitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.dtMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.dtDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.dgrMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.dgrDetails)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Also wired to the form's Activated event, so the view refreshes as soon as the window is
        /// activated rather than waiting up to 5000 ms.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // -1 means no selection could be read, and it makes the restore at the end do
                // nothing.
                int iRow = -1;
                try
                {
                    iRow = this.dgrMain.CurrentRowIndex;
                }
                catch {}
                // Clear removes the rows from both tables but keeps the columns, keys and relation
                // set up by InitializeComponent.
                dsMonitor.Clear();

                foreach (clsDDCCommand curCmd in m_ddcMonitor)
                {
                    try
                    {
                        // The main row must go in first, because DETAILS has a foreign key on
                        // LOCALPATH into MAIN, and its key (LOCALPATH, VAR) allows each label only
                        // once per path. If two commands share a local path, the second main row
                        // breaks MAIN's unique key; the exception is logged and none of that
                        // command's details are added.
                        this.AddMainRow(dsMonitor, curCmd);
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "File Name", Path.GetFileName(curCmd.LocalPath));
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Local Path", curCmd.LocalPath);
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Status", curCmd.GetStatus());
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Path on Server", curCmd.UncPath);
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Type", curCmd.CommandType.ToString());
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Local File Time",
                                       curCmd.LastLocalTime.ToShortTimeString());
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Server name", curCmd.ServerName);
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "User name", curCmd.UserName);
                        this.AddSubRow(dsMonitor, curCmd.LocalPath, "Version", curCmd.Version.ToString());
                    }
                    catch (Exception errExc)
                    {
                        clsDDCTrace.LogError("Monitor", errExc);
                    }
                }
                // With an empty collection no binding is set here, so any earlier binding now
                // shows the cleared tables, and the button is disabled.
                if (m_ddcMonitor.Count > 0)
                {
                    try
                    {
                        this.btnOK.Enabled = true;
                        this.dgrMain.SetDataBinding(dsMonitor, "MAIN");
                        // Binding through MAIN.Relation makes this grid show only the DETAILS rows
                        // whose LOCALPATH matches the main grid's current row.
                        this.dgrDetails.SetDataBinding(dsMonitor, "MAIN.Relation");
                    }
                    catch (Exception errExc)
                    {
                        clsDDCTrace.LogError("Monitor", errExc);
                    }
                }
                else
                {
                    this.btnOK.Enabled = false;
                }

                try
                {
                    // Puts the selection back after the rebind. If the list shrank, for example
                    // row 3 was selected and only two commands remain, the setter fails, the
                    // exception is ignored and the selection is not restored.
                    if (iRow >= 0) this.dgrMain.CurrentRowIndex = iRow;
                }
                catch {}
            }
        }

        /// <summary>
        /// Builds one MAIN row per command; STATUS and the file name are copied at refresh time, so
        /// they change only on the next refresh.
        /// </summary>
        private void AddMainRow(DataSet ds, clsDDCCommand curCmd)
        {
            DataRow dr = ds.Tables["MAIN"].NewRow();
            dr["LOCALPATH"] = curCmd.LocalPath;
            dr["STATUS"] = curCmd.GetStatus();
            dr["FILENAME"] = Path.GetFileName(curCmd.LocalPath);
            ds.Tables["MAIN"].Rows.Add(dr);
        }

        /// <summary>
        /// Adds one label/value pair; all nine labels of a command share its local path as the
        /// parent key.
        /// </summary>
        private void AddSubRow(DataSet ds, string sLocalPath, string sVar, string sValue)
        {
            DataRow dr = ds.Tables["DETAILS"].NewRow();
            dr["LOCALPATH"] = sLocalPath;
            dr["VAR"] = sVar;
            dr["VALUE"] = sValue;
            ds.Tables["DETAILS"].Rows.Add(dr);
        }

        /// <summary>
        /// The form reads this reference on each refresh and click.
        /// </summary>
        public void SetMonitorReference(CollectionBase ddcMonRef)
        {
            m_ddcMonitor = ddcMonRef;
        }

        private void FormatMainGrid()
        {
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.GridColumnStyles.Clear();
            ts.MappingName = "MAIN";
            DataGridTextBoxColumn txt = new DataGridTextBoxColumn();
            txt.MappingName = "LOCALPATH";
            txt.HeaderText = "";
            // Width 0 keeps the key column bound but hidden, so the rows still carry LOCALPATH for
            // the relation and the button handler.
            txt.Width = 0;
            ts.GridColumnStyles.Add(txt);

            txt = new DataGridTextBoxColumn();
            txt.MappingName = "FILENAME";
            txt.HeaderText = "File Name";
            txt.Width = 150;
            ts.GridColumnStyles.Add(txt);

            txt = new DataGridTextBoxColumn();
            txt.MappingName = "STATUS";
            txt.HeaderText = "Status";
            txt.Width = 96;
            ts.GridColumnStyles.Add(txt);

            // Sorting is allowed here, which is why the button reads the selected row through the
            // binding's Current item instead of indexing Rows by position.
            ts.AllowSorting = true;
            ts.RowHeadersVisible = true;
            ts.RowHeaderWidth = 15;
            ts.ReadOnly = true;

            dgrMain.TableStyles.Clear();
            dgrMain.TableStyles.Add(ts);
        }

        /// <summary>
        /// Uses the same layout for DETAILS: the hidden path column, then the label and its value,
        /// with sorting turned off.
        /// </summary>
        private void FormatDetailsGrid()
        {
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.GridColumnStyles.Clear();
            ts.MappingName = "DETAILS";

            DataGridTextBoxColumn txt = new DataGridTextBoxColumn();
            txt.MappingName = "LOCALPATH";
            txt.HeaderText = "";
            txt.Width = 0;
            ts.GridColumnStyles.Add(txt);

            txt = new DataGridTextBoxColumn();
            txt.MappingName = "VAR";
            txt.HeaderText = "Component";
            txt.Width = 100;
            ts.GridColumnStyles.Add(txt);

            txt = new DataGridTextBoxColumn();
            txt.MappingName = "VALUE";
            txt.HeaderText = "Value";
            txt.Width = 184;
            ts.GridColumnStyles.Add(txt);

            ts.AllowSorting = false;
            ts.RowHeadersVisible = false;
            ts.ReadOnly = true;

            dgrDetails.TableStyles.Clear();
            dgrDetails.TableStyles.Add(ts);
        }

        /// <summary>
        /// Forces a sync of the selected file: it sets the file's last write time to now and then,
        /// when the collection exposes SyncCommand, hands it the matching command. Read-only
        /// commands are skipped.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                int iRow = dgrMain.CurrentRowIndex;
                // Guards against no selection (-1) and against an index past the last row, for
                // example after a refresh has emptied the table.
                if (iRow >= 0 && iRow <= dsMonitor.Tables["MAIN"].Rows.Count - 1)
                {
                    DataRow myDR = ((DataRowView)dgrMain.BindingContext[dsMonitor, "MAIN"].Current).Row;
                    string sLocalPath = myDR["LOCALPATH"].ToString();
                    if (!sLocalPath.Equals(""))
                    {
                        // The loop does not stop at the first match, so every non-read-only
                        // command with this path is touched and synced.
                        foreach (clsDDCCommand curCmd in m_ddcMonitor)
                        {
                            if (curCmd.LocalPath.Equals(sLocalPath))
                            {
                                if (!curCmd.ReadOnly)
                                {
                                    // Force sync daemon to check this file
                                    Cursor = Cursors.WaitCursor;
                                    File.SetLastWriteTime(sLocalPath, DateTime.Now);

                                    if (m_miSyncCommand == null)
                                    {
                                        // GetMethod by name finds public methods only; an
                                        // overloaded SyncCommand throws, and the catch below logs
                                        // that exception.
                                        m_miSyncCommand = m_ddcMonitor.GetType().GetMethod("SyncCommand");
                                    }

                                    // Without the method, only the new write time is applied.
                                    if (m_miSyncCommand != null)
                                    {
                                        m_miSyncCommand.Invoke(m_ddcMonitor, new object[] { curCmd });
                                    }

                                    Cursor = Cursors.Default;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception errExc)
            {
                // Restores the cursor, which may still be the wait cursor if the failure happened
                // mid-sync.
                Cursor = Cursors.Default;
                clsDDCTrace.LogError("frmStatus.btnOK_Click", errExc);
            }
        }
    }
}

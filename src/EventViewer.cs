/*
 * Declares the fields of the EventViewer form, a partial class that derives from BaseModule. The
 * fields fall into three groups: OleDb connection, command and data-adapter objects that move rows
 * between a database and the typed datasets DS_Event and DS_History; DevExpress tabs, grids,
 * editors and viewers that lay out and show that data; and timers, a serial port and a map for
 * work outside the grids. The using directive imports DevExpress.XtraEditors so that SimpleButton
 * can be written without its namespace, as the MachineImages field does.
 */
using DevExpress.XtraEditors;


namespace RalvaLio
{
    /// <summary>
    /// Form to open the current event
    /// </summary>
    public partial class EventViewer : BaseModule 
    {
   

        /// <summary>
        /// Array of buttons with no initializer, so it stays null until something assigns it. Any
        /// loop over it must check for null first. After it is created, its length is fixed, and an
        /// unset slot holds null.
        /// </summary>
        private SimpleButton[] MachineImages;

        /// <summary>
        /// Numeric ID of a task, held as a long. The explicit zero matches the default a long field
        /// would get anyway. Zero is the value before any task has been stored here, so code
        /// reading it should treat zero as "not set yet".
        /// </summary>
        long m_ActiveTask = 0;
        /// <summary>
        /// Numeric ID of an event, also starting at zero. Like m_ActiveTask, it is instance state,
        /// so each EventViewer object keeps its own value.
        /// </summary>
        long m_Event = 0;

        /// <summary>
        /// Container for components that are not controls. Disposing an IContainer disposes every
        /// component added to it, so components added here are released along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Single OleDb connection field. An OleDbCommand can run only once its Connection property
        /// points to an open connection, or to one that a data adapter opens and closes around Fill
        /// or Update.
        /// </summary>
        private System.Data.OleDb.OleDbConnection DBConnection;
        /// <summary>
        /// OleDb command objects like this one carry SQL text and a parameter collection. A data
        /// adapter runs them when they are set as its Select, Insert, Update or Delete command.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
        /// <summary>
        /// A data adapter's Fill runs its SelectCommand and loads the rows into a DataSet table.
        /// Its Update reads each row's RowState and runs InsertCommand for Added rows,
        /// UpdateCommand for Modified rows and DeleteCommand for Deleted rows. If Update meets a
        /// row whose matching command is not set, it throws InvalidOperationException.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand3;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand3;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand3;
        /// <summary>
        /// Adapter for event rows, declared next to its own set of numbered commands. Which command
        /// object belongs to which adapter depends on the adapter's properties, not on the order of
        /// these declarations.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Event;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand4;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand3;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand4;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand4;
        private System.Data.OleDb.OleDbDataAdapter DA_Equipment;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand5;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand4;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand5;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand5;
        private System.Data.OleDb.OleDbDataAdapter DA_Document;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand6;
        /// <summary>
        /// Adapter for section rows, followed here by one select-numbered command. Calling Update
        /// on an adapter that has only a SelectCommand fails as soon as the table holds added,
        /// changed or deleted rows.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Sections;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand7;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
        private System.Data.OleDb.OleDbDataAdapter DA_Image;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand8;
        private System.Data.OleDb.OleDbDataAdapter DA_Model;
        /// <summary>
        /// DevExpress splash screen manager, which can show a splash or wait form while the main
        /// form is busy.
        /// </summary>
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Data.OleDb.OleDbDataAdapter DA_Event_Task;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Data.OleDb.OleDbCommand oleDbCommand2;
        private System.Data.OleDb.OleDbCommand oleDbCommand3;
        private System.Data.OleDb.OleDbCommand oleDbCommand4;
        /// <summary>
        /// Typed dataset field. Its tables and relations are defined by the DS_Event class, and
        /// adapters fill those tables and save changes back from them.
        /// </summary>
        private DS_Event DS_Event;
        /// <summary>
        /// Tab page field. Each XtraTabPage is shown inside an XtraTabControl, and only the
        /// selected page's controls are visible at a time.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage DOCUMENT;
        private DevExpress.XtraEditors.SimpleButton simpleButton7;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        /// <summary>
        /// WindowsUIButtonPanel, a DevExpress strip that holds a set of buttons. It raises a single
        /// ButtonClick event that reports which button was pressed.
        /// </summary>
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel1;
        private DevExpress.XtraTab.XtraTabPage IMAGES;
        /// <summary>
        /// Picture editor that shows an image and can edit it.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Button fields such as Rear, Front, Right, Left, Overview and SerialPlate are ordinary
        /// SimpleButton controls. These names are field names only and do not change how the
        /// buttons behave.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton Rear;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.SimpleButton Front;
        private System.Windows.Forms.Panel panel6;
        private DevExpress.XtraEditors.SimpleButton Right;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private DevExpress.XtraEditors.SimpleButton Btn_Next3;
        private DevExpress.XtraEditors.SimpleButton OtherImages;
        private DevExpress.XtraEditors.SimpleButton Skip;
        private DevExpress.XtraEditors.SimpleButton Overview;
        private DevExpress.XtraEditors.SimpleButton SerialPlate;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton Left;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Tab control that hosts tab pages. The SelectedTabPage property decides which page is on
        /// view.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        /// <summary>
        /// Adapter for task status rows. Lookup-style adapters like this and DA_DocStatus,
        /// DA_Event_Type and DA_Event_Status are each declared with one command.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_TaskStatus;
        private System.Data.OleDb.OleDbCommand oleDbCommand5;
        private System.Data.OleDb.OleDbDataAdapter DA_DocStatus;
        private System.Data.OleDb.OleDbCommand oleDbCommand6;
        /// <summary>
        /// Lookup adapter declared with delete, insert, select-style and update commands. With all
        /// four set, Update can write added, changed and deleted rows back.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Lookup;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand;
        private System.Data.OleDb.OleDbCommand oleDbCommand7;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand;
        private System.Data.OleDb.OleDbDataAdapter DA_Event_Type;
        private System.Data.OleDb.OleDbCommand oleDbCommand8;
        /// <summary>
        /// ImageList, a WinForms store of images that controls reference by index or key. An index
        /// outside the list shows no image.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTab.XtraTabPage ORDERPARTS;
        private System.Data.OleDb.OleDbDataAdapter DA_Event_Status;
        private System.Data.OleDb.OleDbCommand oleDbCommand9;
        /// <summary>
        /// WinForms SplitContainer with two panels that share its area across a movable splitter.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// TableLayoutPanel places child controls in a grid of rows and columns. A child's Row and
        /// Column settings decide its cell.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        /// <summary>
        /// Date editors bound to a DateTime value. An empty editor gives null or DBNull as its
        /// EditValue instead of a date.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// LookUpEdit shows a display member while storing a value member. If the stored value has
        /// no match in its data source, the editor shows no text.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit2;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        /// <summary>
        /// Rich text editor that holds formatted document content, unlike the plain labels around
        /// it.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl richEditControl3;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel2;
        private System.Windows.Forms.ImageList imageList2;
        private DevExpress.XtraEditors.SimpleButton simpleButton21;
        private DevExpress.XtraEditors.SimpleButton simpleButton14;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton13;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel3;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel4;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl gridControl4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        /// <summary>
        /// Grid column fields for gridView3. A GridColumn binds to a data source field through its
        /// FieldName, not through the name of the variable that holds it.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colDocument_ID;
        private DevExpress.XtraGrid.Columns.GridColumn colPublic_Description;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_ID;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_Name;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_Index;
        private DevExpress.XtraGrid.Columns.GridColumn colDataType;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colIndex;
        private DevExpress.XtraGrid.Columns.GridColumn colRequired;
        private DevExpress.XtraGrid.Columns.GridColumn colImage_Enabled;
        private DevExpress.XtraGrid.Columns.GridColumn colImage;
        /// <summary>
        /// Columns such as CAMCOL and SOPCOL use the same GridColumn type as the data-bound
        /// columns. A column with no FieldName, or one set as unbound, shows nothing unless its
        /// cell values are supplied by an event.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn CAMCOL;
        private DevExpress.XtraGrid.Columns.GridColumn SOPCOL;
        private DevExpress.XtraGrid.Columns.GridColumn colLookUpSet;
        /// <summary>
        /// Repository items hold editor settings that a grid column, or a single cell, can point
        /// to. One item can serve any number of cells, so changing its properties affects every
        /// cell that uses it.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit GTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit GMemoEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit GRichTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit GMRUEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit GMemoExEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit GCalcEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit GSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit GDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit GTimeEdit;
        /// <summary>
        /// Check editor item whose checked and unchecked values can be mapped to values other than
        /// true and false through its ValueChecked and ValueUnchecked settings.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit GCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox GComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit GLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch GToggleSwitch;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar GTrackBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit GImageEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit GPictureEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit GHyperLinkEdit;
        /// <summary>
        /// Button-edit repository items show buttons inside the cell. A press raises the item's
        /// ButtonClick or ButtonPressed event with the button that was pressed.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit CamBTN;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GMultiChoice1;
        /// <summary>
        /// Picture-edit repository item declared as GSignature. It shows image data stored in the
        /// cell value.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit GSignature;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox GSig;
        /// <summary>
        /// Plain text edit item held in a field named like a time editor. Its type,
        /// RepositoryItemTextEdit, decides how it edits values.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit GTimeEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit SOPLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GPDIMultiChoice;
        /// <summary>
        /// Further tab pages of the main tab control.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage MachineHistory;
        private DevExpress.XtraTab.XtraTabPage TrackUnit;
        private DevExpress.XtraTab.XtraTabPage AllDocuments;
        private DevExpress.XtraTab.XtraTabPage KnowledgeBase;
        private DevExpress.XtraEditors.PanelControl panelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        /// <summary>
        /// SpinEdit holds a numeric value that the up and down buttons change by its Increment,
        /// kept within MinValue and MaxValue when those are set.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.PanelControl panelControl14;
        /// <summary>
        /// DevExpress vertical grid, which shows fields as rows instead of columns. Each EditorRow
        /// below binds to one field through its Properties.FieldName.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl MapData;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow SerialNumber;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow DeviceModel;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow PhoneNumber;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow GsmSignalQuality;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow GpsSignalQuality;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow GpsFixTime;
        /// <summary>
        /// Latitude and Longitude rows show coordinate values. They display whatever the bound
        /// field holds and do not check the range.
        /// </summary>
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Latitude;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Longitude;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Input1;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Input2;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Input3;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow Input4;
        /// <summary>
        /// Label control. A LabelControl shows text only and cannot be edited.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lab_SerialNumber;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private DevExpress.XtraEditors.SimpleButton simpleButton8;
        /// <summary>
        /// DevExpress MapControl. It draws the layers in its Layers collection, such as the image
        /// tiles and information layers declared later in this list.
        /// </summary>
        private DevExpress.XtraMap.MapControl mapControl2;
        /// <summary>
        /// WinForms timer, which raises Tick on the UI thread while Enabled is true. Handlers can
        /// touch controls directly, and a slow handler delays the next tick and the form's other
        /// work.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Animated progress panel for showing that work is in progress.
        /// </summary>
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private System.Windows.Forms.Timer timer2;
        /// <summary>
        /// Serial port component. It must be opened before any read or write. Its DataReceived
        /// event fires on a thread-pool thread, so a handler must marshal back to the UI thread
        /// before touching controls.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort1;
        /// <summary>
        /// Adapter for the task list, declared with a single command.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_TaskList;
        private System.Data.OleDb.OleDbCommand oleDbCommand28;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Columns.GridColumn colID1;
        private DevExpress.XtraGrid.Columns.GridColumn colTask_ID1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus1;
        /// <summary>
        /// Lookup repository item used in grid cells. It maps stored IDs to display text from its
        /// own data source.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        /// <summary>
        /// Columns colDirty and colLastChange sit next to the task columns of gridView4 and bind by
        /// their FieldName like the others.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colDirty;
        private DevExpress.XtraGrid.Columns.GridColumn colLastChange;
        private DevExpress.XtraGrid.Columns.GridColumn Doc;
        /// <summary>
        /// Button editor declared as BTN_DOC for grid cells. Like the other button-edit items, it
        /// only responds through its button events.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit BTN_DOC;
        /// <summary>
        /// Grid view fields. A GridControl can hold several views, such as a main view and detail
        /// views, and each view lists its own columns.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
        private DevExpress.XtraGrid.Columns.GridColumn colStock_ID1;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity1;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity_Used1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colTask_ID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colParts;
        /// <summary>
        /// Hyperlink repository items show cell text as a link and raise OpenLink when it is
        /// clicked.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit12;
        private DevExpress.XtraGrid.Columns.GridColumn colDocuments;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit15;
        private DevExpress.XtraGrid.Columns.GridColumn colOpenDocuments;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit13;
        private DevExpress.XtraGrid.Columns.GridColumn ColStart;
        /// <summary>
        /// Button editors declared as BTN_Start and BTN_Complete for grid columns ColStart and
        /// ColComplete.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit BTN_Start;
        private DevExpress.XtraGrid.Columns.GridColumn ColComplete;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit BTN_Complete;
        private DevExpress.XtraGrid.Columns.GridColumn colIndex1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        /// <summary>
        /// gridControl2 and gridView5 are public, unlike the other fields, so code outside
        /// EventViewer can reach them. That also means other code can change their data and layout.
        /// </summary>
        public DevExpress.XtraGrid.GridControl gridControl2;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.DateEdit dateEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.DateEdit dateEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.DateEdit dateEdit6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.TextEdit textEdit7;
        private DevExpress.XtraEditors.TextEdit textEdit8;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        /// <summary>
        /// gridControl5 and gridView6 are public for the same reason, open to code outside the
        /// class.
        /// </summary>
        public DevExpress.XtraGrid.GridControl gridControl5;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Columns.GridColumn colID4;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus2;
        /// <summary>
        /// Lookup item for the status column of gridView6.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1SH;
        private DevExpress.XtraGrid.Columns.GridColumn colReference;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colContact;
        private DevExpress.XtraGrid.Columns.GridColumn colLocation;
        private DevExpress.XtraGrid.Columns.GridColumn colStart1;
        private DevExpress.XtraGrid.Columns.GridColumn colEnd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit5;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage9;
        private DevExpress.XtraGrid.GridControl gridControl6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn colCompletion_Date;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit7;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage10;
        private DevExpress.XtraGrid.GridControl gridControl7;
        /// <summary>
        /// LayoutView shows each row as a card instead of a table line. Each LayoutViewField places
        /// one LayoutViewColumn within the card template, layoutViewCard1.
        /// </summary>
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn ID;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn7;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Cat_Description;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn4;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Content_Description;
        /// <summary>
        /// Image combo box item, which maps each stored value to a caption and an image index from
        /// its Items collection.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn5;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Type_Description;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn3;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Subject;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Detail;
        /// <summary>
        /// Rich text repository item used to show formatted text inside a card field.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit4;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn6;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit8;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn6;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colArea;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colArea;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage23;
        private DevExpress.XtraGrid.GridControl gridControl12;
        /// <summary>
        /// Second card view, with the picture column Img shown through repositoryItemPictureEdit1
        /// and comments through a memo editor.
        /// </summary>
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView3;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn10;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colID;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Img;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colImage;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colTag;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colTag;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colComments;
        /// <summary>
        /// Memo editor item for multi-line text inside a card.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colComments;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn11;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField9;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn12;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1_1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn13;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField10;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard3;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        /// <summary>
        /// History adapters each hold one command and load rows into the DS_History dataset
        /// declared below.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Hist_Event;
        private System.Data.OleDb.OleDbCommand oleDbCommand26;
        private System.Data.OleDb.OleDbDataAdapter DA_Hist_Job;
        private System.Data.OleDb.OleDbCommand oleDbCommand24;
        private System.Data.OleDb.OleDbDataAdapter DA_Config;
        private System.Data.OleDb.OleDbCommand oleDbCommand23;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        /// <summary>
        /// Typed dataset for history data, separate from DS_Event. Rows filled into one dataset do
        /// not appear in the other.
        /// </summary>
        private DS_History DS_History;
        private System.Data.OleDb.OleDbDataAdapter DA_KB;
        private System.Data.OleDb.OleDbCommand oleDbCommand25;
        /// <summary>
        /// Third card view, with its own layout fields, an image combo box and rich text and
        /// hyperlink items.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn3;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn4;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn5;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField3;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn7;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField4;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn8;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField5;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn9;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField6;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn14;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField7;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn15;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField8;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn2;
        /// <summary>
        /// Grid with its own lookup and hyperlink repository items for status and link columns.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl9;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription2;
        private DevExpress.XtraGrid.Columns.GridColumn colLastChange1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit10;
        private DevExpress.XtraEditors.PanelControl panelControl11;
        private DevExpress.XtraEditors.SimpleButton simpleButton17;
        private DevExpress.XtraEditors.SimpleButton simpleButton16;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SimpleButton simpleButton9;
        private DevExpress.XtraEditors.SimpleButton simpleButton10;
        /// <summary>
        /// Grid whose view, gridView2, carries the stock columns colTask_ID2, colStock_ID,
        /// colQuantity and colQuantity_Used.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl8;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        /// <summary>
        /// Stock adapter declared with four commands, enough to select, insert, update and delete
        /// stock rows.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Stock;
        private System.Data.OleDb.OleDbCommand oleDbCommand31;
        private System.Data.OleDb.OleDbCommand oleDbCommand30;
        private System.Data.OleDb.OleDbCommand oleDbCommand29;
        private System.Data.OleDb.OleDbCommand oleDbCommand32;
        private DevExpress.XtraGrid.Columns.GridColumn colTask_ID2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraGrid.Columns.GridColumn colStock_ID;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity;
        /// <summary>
        /// Calculator editor item for numeric quantity cells. It edits numbers only.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity_Used;
        /// <summary>
        /// Stock list adapter with one command, paired here with lookup item
        /// repositoryItemLookUpEdit8.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_StockList;
        private System.Data.OleDb.OleDbCommand oleDbCommand12;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.SimpleButton simpleButton11;
        private DevExpress.XtraEditors.SimpleButton simpleButton12;
        /// <summary>
        /// Job status adapter, another single-command lookup source.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Job_Status;
        private System.Data.OleDb.OleDbCommand oleDbCommand21;
        /// <summary>
        /// Third WinForms timer. Like timer1 and timer2, it only ticks while enabled.
        /// </summary>
        private System.Windows.Forms.Timer timer3;
        private DevExpress.XtraTab.XtraTabPage Print;
        /// <summary>
        /// Crystal Reports viewer control. It shows a report object once one is assigned to its
        /// ReportSource.
        /// </summary>
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
        private DevExpress.XtraEditors.SimpleButton simpleButton22;
        private DevExpress.XtraEditors.PanelControl panelControl15;
        private DevExpress.XtraEditors.SimpleButton simpleButton33;
        private DevExpress.XtraEditors.SimpleButton simpleButton32;
        private DevExpress.XtraEditors.SimpleButton simpleButton31;
        private DevExpress.XtraEditors.SimpleButton simpleButton30;
        private DevExpress.XtraEditors.SimpleButton simpleButton29;
        private DevExpress.XtraEditors.SimpleButton simpleButton28;
        private DevExpress.XtraEditors.SimpleButton simpleButton27;
        private DevExpress.XtraEditors.SimpleButton simpleButton25;
        private DevExpress.XtraEditors.SimpleButton simpleButton24;
        private DevExpress.XtraEditors.SimpleButton simpleButton23;
        private DevExpress.XtraEditors.SimpleButton simpleButton15;
        /// <summary>
        /// Nested tab control. Its pages host viewers for different content kinds: rich text, PDF,
        /// spreadsheet, web page and media.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage17;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
        /// <summary>
        /// Rich edit control named SOP_Text. It holds formatted text like the other RichEditControl
        /// fields.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl SOP_Text;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage18;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private DevExpress.XtraEditors.PanelControl panelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl Lab_Category;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl lab_Published;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl lab_Subject;
        private DevExpress.XtraEditors.LabelControl lab_Ref;
        private DevExpress.XtraEditors.LabelControl lab_Type;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage19;
        /// <summary>
        /// DevExpress PDF viewer, which shows a PDF document loaded from a file path or stream.
        /// </summary>
        private DevExpress.XtraPdfViewer.PdfViewer pdfViewer1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage20;
        /// <summary>
        /// DevExpress spreadsheet control, which loads and shows workbook files.
        /// </summary>
        private DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage21;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage22;
        /// <summary>
        /// WinForms WebBrowser, which hosts an embedded browser control and shows the page its Url
        /// or DocumentText points to.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage16;
        /// <summary>
        /// ActiveX wrapper for Windows Media Player. It only works when that COM control is
        /// registered on the machine.
        /// </summary>
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        /// <summary>
        /// Tile layer that draws map images supplied by its data provider. The OpenStreetMap
        /// provider below fetches those tiles over the network.
        /// </summary>
        private DevExpress.XtraMap.ImageTilesLayer imageTilesLayer1;
        private DevExpress.XtraMap.OpenStreetMapDataProvider openStreetMapDataProvider1;
        /// <summary>
        /// Information layer for map results, separate from the tile imagery layer.
        /// </summary>
        private DevExpress.XtraMap.InformationLayer informationLayer1;
        /// <summary>
        /// Adapter for document attribute images, declared with four commands so that Fill and
        /// Update can both run against it.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes_Images;
        private System.Data.OleDb.OleDbCommand oleDbCommand10;
        private System.Data.OleDb.OleDbCommand oleDbCommand11;
        private System.Data.OleDb.OleDbCommand oleDbCommand13;
        private System.Data.OleDb.OleDbCommand oleDbCommand14;
        /// <summary>
        /// Last grid column field.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
    }
}

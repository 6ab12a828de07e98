namespace RalvaLio
{
    partial class FRM_Main
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.WindowsUI.WindowsUIView windowsUIView1;
        private DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileContainer appsContainer;
        private DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileContainer tileContainer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // components[0..3]: the modules read the app's tile container at Components[3].
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.windowsUIView1 = new DevExpress.XtraBars.Docking2010.Views.WindowsUI.WindowsUIView(this.components);
            this.appsContainer = new DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileContainer(this.components);
            this.tileContainer1 = new DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileContainer(this.components);
            this.SuspendLayout();
            //
            // windowsUIView1
            //
            this.windowsUIView1.Caption = "RalvaLio";
            this.windowsUIView1.ContentContainers.AddRange(new DevExpress.XtraBars.Docking2010.Views.WindowsUI.IContentContainer[] {
            this.appsContainer,
            this.tileContainer1});
            this.windowsUIView1.TileClick += new DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileClickEventHandler(this.windowsUIView1_TileClick);
            this.windowsUIView1.QueryControl += new DevExpress.XtraBars.Docking2010.Views.QueryControlEventHandler(this.windowsUIView1_QueryControl);
            this.windowsUIView1.DocumentActivated += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.windowsUIView1_DocumentActivated);
            //
            // appsContainer
            //
            this.appsContainer.Caption = "Apps";
            //
            // tileContainer1
            //
            this.tileContainer1.Parent = this.appsContainer;
            //
            // documentManager1
            //
            this.documentManager1.ContainerControl = this;
            this.documentManager1.View = this.windowsUIView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.windowsUIView1});
            //
            // FRM_Main
            //
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Name = "Main";
            this.Text = "RalvaLio";
            this.Load += new System.EventHandler(this.FRM_Main_Load);
            this.ResumeLayout(false);
        }
    }
}

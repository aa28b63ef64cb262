using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
	partial class CodeCheckerResultControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// The grid is bound at runtime to the message list built in the constructor; the field
		/// names of the columns must match the property names of CodeCheckerMessageEventArgs.
		/// </summary>
		private GridControl gridControl;
		private GridView gridView;
		private GridColumn gridColumnId;
		private GridColumn gridColumnLine;
		private GridColumn gridColumnScope;
		private GridColumn gridColumnMessage;
		private GridColumn gridColumnModule;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit;
		private GridColumn gridColumnFullPath;
		private GridColumn gridColumnFile;
		private GridColumn gridColumnDescription;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only created when the designer adds components that need it, so it may
			// be null here.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			gridControl = new GridControl();
			gridView = new GridView();
			gridColumnId = new GridColumn();
			gridColumnFullPath = new GridColumn();
			gridColumnFile = new GridColumn();
			gridColumnModule = new GridColumn();
			gridColumnLine = new GridColumn();
			gridColumnScope = new GridColumn();
			gridColumnMessage = new GridColumn();
			gridColumnDescription = new GridColumn();
			repositoryItemImageEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			((ISupportInitialize)gridControl).BeginInit();
			((ISupportInitialize)gridView).BeginInit();
			((ISupportInitialize)repositoryItemImageEdit).BeginInit();
			SuspendLayout();
			// 
			// gridControl
			// 
			gridControl.Dock = DockStyle.Fill;
			gridControl.Location = new System.Drawing.Point(0, 0);
			gridControl.MainView = gridView;
			gridControl.Name = "gridControl";
			gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemImageEdit });
			gridControl.Size = new System.Drawing.Size(498, 254);
			gridControl.TabIndex = 0;
			gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
			gridControl.HelpRequested += CodeCheckerResultControl_HelpRequested;
			// 
			// gridView
			// 
			gridView.Columns.AddRange(new GridColumn[] { gridColumnId, gridColumnFullPath, gridColumnFile, gridColumnModule, gridColumnLine, gridColumnScope, gridColumnMessage, gridColumnDescription });
			gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			gridView.GridControl = gridControl;
			gridView.Name = "gridView";
			gridView.OptionsBehavior.Editable = false;
			gridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsCustomization.AllowGroup = false;
			gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			gridView.OptionsSelection.MultiSelect = true;
			gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
			gridView.OptionsView.ShowGroupPanel = false;
			gridView.OptionsView.ShowIndicator = false;
			gridView.CustomDrawCell += gridView_CustomDrawCell;
			gridView.PopupMenuShowing += gridView_PopupMenuShowing;
			gridView.KeyUp += gridView_KeyUp;
			gridView.DoubleClick += gridView_DoubleClick;
			// 
			// gridColumnId
			// 
			gridColumnId.Caption = "Id";
			gridColumnId.FieldName = "Id";
			gridColumnId.Name = "gridColumnId";
			gridColumnId.Visible = true;
			gridColumnId.VisibleIndex = 0;
			gridColumnId.Width = 38;
			// 
			// gridColumnFullPath
			// 
			gridColumnFullPath.Caption = "Full Path";
			gridColumnFullPath.FieldName = "FullPath";
			gridColumnFullPath.Name = "gridColumnFullPath";
			gridColumnFullPath.Width = 38;
			// 
			// gridColumnFile
			// 
			gridColumnFile.Caption = "File";
			gridColumnFile.FieldName = "File";
			gridColumnFile.Name = "gridColumnFile";
			gridColumnFile.Width = 38;
			// 
			// gridColumnModule
			// 
			gridColumnModule.Caption = "Module";
			gridColumnModule.FieldName = "Module";
			gridColumnModule.Name = "gridColumnModule";
			gridColumnModule.Visible = true;
			gridColumnModule.VisibleIndex = 1;
			gridColumnModule.Width = 36;
			// 
			// gridColumnLine
			// 
			gridColumnLine.Caption = "Line";
			gridColumnLine.FieldName = "Line";
			gridColumnLine.Name = "gridColumnLine";
			gridColumnLine.Visible = true;
			gridColumnLine.VisibleIndex = 2;
			gridColumnLine.Width = 37;
			// 
			// gridColumnScope
			// 
			gridColumnScope.Caption = "Scope";
			gridColumnScope.FieldName = "Scope";
			gridColumnScope.Name = "gridColumnScope";
			gridColumnScope.Visible = true;
			gridColumnScope.VisibleIndex = 3;
			gridColumnScope.Width = 44;
			// 
			// gridColumnMessage
			// 
			gridColumnMessage.Caption = "Message";
			gridColumnMessage.FieldName = "Message";
			gridColumnMessage.Name = "gridColumnMessage";
			gridColumnMessage.Visible = true;
			gridColumnMessage.VisibleIndex = 4;
			gridColumnMessage.Width = 209;
			// 
			// gridColumnDescription
			// 
			gridColumnDescription.Caption = "Description";
			gridColumnDescription.FieldName = "Description";
			gridColumnDescription.Name = "gridColumnDescription";
			gridColumnDescription.Width = 100;
			// 
			// repositoryItemImageEdit
			// 
			repositoryItemImageEdit.AutoHeight = false;
			repositoryItemImageEdit.Name = "repositoryItemImageEdit";
			// 
			// CodeCheckerResultControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gridControl);
			Name = "CodeCheckerResultControl";
			Size = new System.Drawing.Size(498, 254);
			Load += CodeCheckerResultControl_Load;
			HelpRequested += CodeCheckerResultControl_HelpRequested;
			((ISupportInitialize)gridControl).EndInit();
			((ISupportInitialize)gridView).EndInit();
			((ISupportInitialize)repositoryItemImageEdit).EndInit();
			ResumeLayout(false);
		}

		#endregion


        /// <summary>
        /// Invoked through gridControl.BeginInvoke so that the grid refresh runs on the thread that
        /// owns the control, whatever thread raised the message.
        /// </summary>
        private delegate void UpdateCodeCheckerMessageCollectionDelegate();
    }
}

/*
 * Lays out the form as a toolbar and diagram view above a rules list, and wires toolbar and menu
 * clicks to the rule and zoom handlers.
 */
namespace MetaLanguage {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    /// <summary>
    /// Редактор моделей.
    /// </summary>
    public partial class frmTransformationMT : System.Windows.Forms.Form
    {
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTransformationMT));
            this.Diagram = new MindFusion.Diagramming.Diagram();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.DiagramView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmCreateRule = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMainMenu = new System.Windows.Forms.ToolStrip();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbNoZoom = new System.Windows.Forms.ToolStripButton();
            this.tsbShowGrid = new System.Windows.Forms.ToolStripButton();
            this.tsbCreateRule = new System.Windows.Forms.ToolStripButton();
            this.lvRules = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cmRules = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmAddRule = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEditRule = new System.Windows.Forms.ToolStripMenuItem();
            this.cmDeleteRule = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.ContextMenu.SuspendLayout();
            this.tsMainMenu.SuspendLayout();
            this.cmRules.SuspendLayout();
            this.SuspendLayout();
            // 
            // Diagram
            // 
            this.Diagram.AllowSplitLinks = true;
            this.Diagram.BackBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.GridSizeX = 3;
            this.Diagram.GridSizeY = 3;
            this.Diagram.LinkBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.LinkCrossings = MindFusion.Diagramming.LinkCrossings.JumpOver;
            this.Diagram.LinkEndsMovable = false;
            this.Diagram.SelectedItemHandlesStyle.DashPen = new MindFusion.Drawing.Pen("0/#FFAAAAAA/1/0/0//0/0/10/");
            this.Diagram.SelectedItemHandlesStyle.HandleBrush = new MindFusion.Drawing.SolidBrush("#FFFFFFFF");
            this.Diagram.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.OneLevel;
            this.Diagram.ShowGrid = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.DiagramView);
            this.splitContainer2.Panel1.Controls.Add(this.tsMainMenu);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lvRules);
            this.splitContainer2.Size = new System.Drawing.Size(823, 698);
            this.splitContainer2.SplitterDistance = 479;
            this.splitContainer2.TabIndex = 0;
            // 
            // DiagramView
            // 
            this.DiagramView.AllowDrop = true;
            this.DiagramView.AllowLinkCursor = System.Windows.Forms.Cursors.Cross;
            this.DiagramView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.DiagramView.Behavior = MindFusion.Diagramming.Behavior.LinkShapes;
            this.DiagramView.ContextMenuStrip = this.ContextMenu;
            this.DiagramView.DelKeyAction = MindFusion.Diagramming.DelKeyAction.DeleteSelection;
            this.DiagramView.Diagram = this.Diagram;
            this.DiagramView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DiagramView.Location = new System.Drawing.Point(0, 25);
            this.DiagramView.Name = "DiagramView";
            this.DiagramView.Size = new System.Drawing.Size(823, 454);
            this.DiagramView.TabIndex = 1;
            // 
            // ContextMenu
            // 
            this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmCreateRule});
            this.ContextMenu.Name = "ContextMenu";
            this.ContextMenu.Size = new System.Drawing.Size(132, 26);
            // 
            // cmCreateRule
            // 
            this.cmCreateRule.Image = ((System.Drawing.Image)(resources.GetObject("cmCreateRule.Image")));
            this.cmCreateRule.ImageTransparentColor = System.Drawing.Color.White;
            this.cmCreateRule.Name = "cmCreateRule";
            this.cmCreateRule.Size = new System.Drawing.Size(131, 22);
            this.cmCreateRule.Text = "Create rule";
            this.cmCreateRule.Click += new System.EventHandler(this.cmCreateRule_Click);
            // 
            // tsMainMenu
            // 
            this.tsMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbNoZoom,
            this.tsbShowGrid,
            this.tsbCreateRule});
            this.tsMainMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMainMenu.Name = "tsMainMenu";
            this.tsMainMenu.Size = new System.Drawing.Size(823, 25);
            this.tsMainMenu.TabIndex = 2;
            this.tsMainMenu.Text = "toolStrip1";
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoomIn.Image")));
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomIn.Text = "Увеличить";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoomOut.Image")));
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomOut.Text = "Уменьшить";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // tsbNoZoom
            // 
            this.tsbNoZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNoZoom.Image = ((System.Drawing.Image)(resources.GetObject("tsbNoZoom.Image")));
            this.tsbNoZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNoZoom.Name = "tsbNoZoom";
            this.tsbNoZoom.Size = new System.Drawing.Size(23, 22);
            this.tsbNoZoom.Text = "Нормальный масштаб";
            this.tsbNoZoom.Click += new System.EventHandler(this.tsbNoZoom_Click);
            // 
            // tsbShowGrid
            // 
            this.tsbShowGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowGrid.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowGrid.Image")));
            this.tsbShowGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowGrid.Name = "tsbShowGrid";
            this.tsbShowGrid.Size = new System.Drawing.Size(23, 22);
            this.tsbShowGrid.Text = "Показать сетку";
            this.tsbShowGrid.Click += new System.EventHandler(this.tsbShowGrid_Click);
            // 
            // tsbCreateRule
            // 
            this.tsbCreateRule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCreateRule.Image = ((System.Drawing.Image)(resources.GetObject("tsbCreateRule.Image")));
            this.tsbCreateRule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCreateRule.Name = "tsbCreateRule";
            this.tsbCreateRule.Size = new System.Drawing.Size(23, 22);
            this.tsbCreateRule.Text = "Создать правило трансформаци";
            this.tsbCreateRule.Click += new System.EventHandler(this.tsbCreateRule_Click);
            // 
            // lvRules
            // 
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvRules.ContextMenuStrip = this.cmRules;
            this.lvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRules.FullRowSelect = true;
            this.lvRules.GridLines = true;
            this.lvRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRules.Location = new System.Drawing.Point(0, 0);
            this.lvRules.Name = "lvRules";
            this.lvRules.Size = new System.Drawing.Size(823, 215);
            this.lvRules.TabIndex = 4;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvRules_MouseClick);
            this.lvRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvRules_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Transformation rules";
            this.columnHeader1.Width = 753;
            // 
            // cmRules
            // 
            this.cmRules.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmAddRule,
            this.cmEditRule,
            this.cmDeleteRule});
            this.cmRules.Name = "cmRules";
            this.cmRules.Size = new System.Drawing.Size(179, 70);
            // 
            // cmAddRule
            // 
            this.cmAddRule.Name = "cmAddRule";
            this.cmAddRule.Size = new System.Drawing.Size(178, 22);
            this.cmAddRule.Text = "Create rule";
            this.cmAddRule.Click += new System.EventHandler(this.cmAddRule_Click);
            // 
            // cmEditRule
            // 
            this.cmEditRule.Name = "cmEditRule";
            this.cmEditRule.Size = new System.Drawing.Size(178, 22);
            this.cmEditRule.Text = "Изменить правило";
            this.cmEditRule.Click += new System.EventHandler(this.cmEditRule_Click);
            // 
            // cmDeleteRule
            // 
            this.cmDeleteRule.Name = "cmDeleteRule";
            this.cmDeleteRule.Size = new System.Drawing.Size(178, 22);
            this.cmDeleteRule.Text = "Удалить правило";
            this.cmDeleteRule.Click += new System.EventHandler(this.cmDeleteRule_Click);
            // 
            // frmTransformationMT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 698);
            this.Controls.Add(this.splitContainer2);
            this.Name = "frmTransformationMT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "\"Model-Text\" transformation";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ContextMenu.ResumeLayout(false);
            this.tsMainMenu.ResumeLayout(false);
            this.tsMainMenu.PerformLayout();
            this.cmRules.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Holds both context menus, created with this container, so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}

namespace MetaLanguage {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    /// <summary>
    /// Редактор моделей.
    /// </summary>
    public partial class frmTransformationMT {
        
        /// <summary>
        /// Создает все компоненты, необходимые для прорисовки элементов картинки.
        /// </summary>
        private void InitDrawComponents() {
            // цвет отметки стыковочной точки
            Color lAnchorColor = Color.Red;

            // все элементы картинки сущности (идентификатор элемента = имя классической
            // фигуры из MindFusion)
            List<DrawNode> lEntityPicterElements = new List<DrawNode>();
            lEntityPicterElements.Add(new DrawNode(MindFusion.Diagramming.AnchorPattern.Decision2In2Out,
                                                   MindFusion.Diagramming.Shape.FromId("Decision"),
                                                   "Decision",
                                                   ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("Delay"),
                                     "Delay",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(15, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(15, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shapes.DirectAccessStorage,
                                    "Direct data",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("DiskStorage"),
                                     "DiskStorage",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(40, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(40, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("Display"),
                                     "Display",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("DividedEvent"),
                                    "Divided event",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("DividedProcess"),
                                    "Divided process",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Document"),
                                    "Document",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("InternalStorage"),
                                    "Internal storage",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(25, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(75, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 25, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 25, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("BeginLoop"),
                                    "Loop limit",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 40, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Input"),
                                    "Manual input",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(80, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(20, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("ManualOperation"),
                                     "Manual operation",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(80, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("MessageFromUser"),
                                    "Message from User",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(20, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(20, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("MessageToUser"),
                                     "Message to User",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Microform"),
                                    "Paper tape",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(80, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("PrimitiveFromCall"),
                                    "Primitive from Call",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(20, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(20, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                     MindFusion.Diagramming.Shape.FromId("PrimitiveToCall"),
                                     "Primitive to Call",
                                     ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Procedure"),
                                    "Procedure",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(15, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 30, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 70, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(15, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(85, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 30, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 70, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Start"),
                                    "Start",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Cloud"),
                                    "Cloud",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 80, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 20, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Database"),
                                    "Database",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("BmpnStartMessage"),
                                    "BmpnStartMessage",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("BmpnStartTimer"),
                                    "BmpnStartTimer",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100,50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(45, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("MultiDocument"),
                                    "Multi-document",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 10, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100,50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 90, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Actor"),
                                    "Actor",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 00, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(100, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Alternative"),
                                    "Alternative",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(50, 00, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(0, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(50, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(100, 50, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("Circle"),
                                    "Circle",
                                    ""));
            lEntityPicterElements.Add(new DrawNode(new MindFusion.Diagramming.AnchorPattern(new MindFusion.Diagramming.AnchorPoint[] {
                                     new MindFusion.Diagramming.AnchorPoint(0, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100, 0, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                     new MindFusion.Diagramming.AnchorPoint(100,100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor),
                                    new MindFusion.Diagramming.AnchorPoint(0, 100, true, true,MindFusion.Diagramming.MarkStyle.Rectangle, lAnchorColor)}),
                                    MindFusion.Diagramming.Shape.FromId("RoundRect"),
                                    "RoundRect",
                                    ""));
            _EntityPicterElements = lEntityPicterElements;

            // все элементы картинки связей (идентификатор элемента - имя классической
            // фигуры из MindFusion)
            List<DrawConnector> lRelationPicterElements = new List<DrawConnector>();
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Arrow, "Arrow", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BackSlash, "Back slash", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.BowArrow, "Bow arrow", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Circle, "Circle", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.DoubleArrow, "Double arrow", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.None, "None", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Pentagon, "Pentagon", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.PointerArrow, "Pointer", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Quill, "Quill", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Reversed, "Reversed", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevTriangle, "Reversed triangle", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithCirc, "Reversed with Circle", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.RevWithLine, "Reversed with Line", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Rhombus, "Rhombus", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Slash, "Slash", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Tetragon, "Tetragon", ""));
            lRelationPicterElements.Add(new DrawConnector(MindFusion.Diagramming.ArrowHeads.Triangle, "Triangle", ""));
            _RelationPicterElements = lRelationPicterElements;            
        }

        /// <summary>
        /// Текущая модель, над которой работает редактор.
        /// </summary>
        private Model _CurrentModel;

        /// <summary>
        /// Все элементы картинки для построения сущностей.
        /// </summary>
        private static List<DrawNode> _EntityPicterElements = null;

        /// <summary>
        /// Все элементы картинки для построения связей.
        /// </summary>
        private static List<DrawConnector> _RelationPicterElements = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="pModel">Модель для трансформации.</param>
        public frmTransformationMT ( Model pModel ) {
            InitializeComponent();
            InitDrawComponents();
            _CurrentModel = pModel;
            
            // отображаем сущности модели
            MindFusion.Diagramming.ShapeNode lNode;
            MindFusion.Diagramming.DiagramLink lLink;
            foreach ( Entity item in _CurrentModel.Entities ) {
                if ( _CurrentModel.MetaModel == null )
                    lNode = Diagram.Factory.CreateShapeNode(item.Position, GetEntityShape("RoundRect").Template);
                else lNode = Diagram.Factory.CreateShapeNode(item.Position, (GetEntityShape(item.PictureElementName) ?? GetEntityShape("RoundRect")).Template);
                if ( item.PictureFileName != "" && System.IO.File.Exists(item.PictureFileName) ) {
                    lNode.Image = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(item.PictureFileName)));
                    lNode.TextFormat.LineAlignment = StringAlignment.Near;
                } else {
                    lNode.TextFormat.LineAlignment = StringAlignment.Center;
                }    
                lNode.Text = item.Name;
                lNode.Font = item.TextFont;
                lNode.Brush = new MindFusion.Drawing.SolidBrush(item.FillColor);
            }

            //отображаем связи модели
            foreach ( Relation item in _CurrentModel.Relations ) {
                lLink = Diagram.Factory.CreateDiagramLink(GetNode(item.SourceEntity.Name),
                                                          GetNode(item.TargetEntity.Name));
                lLink.Text = item.Name;
                lLink.Font = item.TextFont;
                if (_CurrentModel.MetaModel == null) {
                    switch ( item.Type ) {
                        case RelationType.Aggregation : {
                            lLink.HeadShape = GetRelationShape("Rhombus").Head;
                            break;
                        }
                        case RelationType.Association : {
                            lLink.HeadShape = GetRelationShape("Arrow").Head;
                            break;
                        }
                        case RelationType.Inheritance : {
                            lLink.HeadShape = GetRelationShape("Triangle").Head;
                            break;
                        }
                    }
                }
                else lLink.HeadShape = GetRelationShape(item.PicterElementName).Head;
            }
            
            //отображаем существующие правила
            lvRules.Items.Clear();
            foreach( Rule item in _CurrentModel.Rules ) {
                lvRules.Items.Add(item.Name);
            }
        }

        /// <summary>
        /// Возвращает форму фигуры сущности по имени.
        /// </summary>
        /// <param name="pShapeName">Имя фигуры.</param>
        /// <returns>Форма фигуры сущности по имени.</returns>
        private DrawNode GetEntityShape( string pShapeName ) {
            foreach (DrawNode item in _EntityPicterElements ) {
                if ( item.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim() )
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Возвращает форму фигуры связи по имени.
        /// </summary>
        /// <param name="pShapeName">Имя фигуры.</param>
        /// <returns>Форма фигуры связи по имени.</returns>
        private DrawConnector GetRelationShape(string pShapeName){
        foreach (DrawConnector item in _RelationPicterElements ) {
                if ( item.Name.ToUpper().Trim() == pShapeName.ToUpper().Trim() )
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Возвращает узел диаграммы по имени.
        /// </summary>
        /// <param name="NodeName">Имя узла.</param>
        /// <returns>Узел диаграммы по имени.</returns>
        private MindFusion.Diagramming.DiagramNode GetNode(string NodeName) {
            foreach (MindFusion.Diagramming.DiagramNode item in Diagram.Nodes) {
                if ( (item as MindFusion.Diagramming.ShapeNode).Text.ToUpper().Trim() == NodeName.ToUpper().Trim() ) 
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Возвращает связь диаграммы по имени.
        /// </summary>
        /// <param name="LinkName">Имя связи.</param>
        /// <returns>Связь диаграммы по имени.</returns>
        private MindFusion.Diagramming.DiagramLink GetRelation(string LinkName) {
            foreach (MindFusion.Diagramming.DiagramLink item in Diagram.Links) {
                if ( item.Text.ToUpper().Trim() == LinkName.ToUpper().Trim() ) 
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Создает правило трансформации по выделенным элементам диаграммы.
        /// </summary>
        /// <param name="sender">Отправитель события.</param>
        /// <param name="e">Параметры события.</param>
        private void cmCreateRule_Click(object sender, EventArgs e) {
            if ( Diagram.Selection.Items.Count > 0 ) {
                List<Entity> lLeftEntities = new List<Entity>();
                List<Relation> lLeftRelations = new List<Relation>();

                foreach (MindFusion.Diagramming.DiagramNode item in Diagram.Selection.Nodes) {
                    lLeftEntities.Add(_CurrentModel.GetEntity((item as MindFusion.Diagramming.ShapeNode).Text.Trim()));
                }

                foreach (MindFusion.Diagramming.DiagramLink item in Diagram.Selection.Links) {
                    lLeftRelations.Add(_CurrentModel.GetRelation(item.Text.Trim()));
                }

                frmCreateRule lForm = new frmCreateRule(lLeftEntities, lLeftRelations, _CurrentModel);
                if ( lForm.ShowDialog() == DialogResult.OK ) {
                    Rule lRule = new Rule(lForm.RuleName, lLeftEntities,lLeftRelations, lForm.CodeText);
                    foreach (Condition item in lForm.Conditions) {
                        lRule.Conditions.Add(item);
                    }
                    lRule.Name = lForm.RuleName;
                    lRule.Text = lForm.CodeText;
                    _CurrentModel.AddRule(lRule);
                    lvRules.Items.Add(lRule.Name);
                    _CurrentModel.Modified = true;
                }
                lForm.Dispose();
            } else {
                MessageBox.Show("Не выбран ни один объект для левой части правила",
                                                     "Ошибка при создании правила",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }
        }

        private void lvRules_MouseDoubleClick(object sender, MouseEventArgs e) {
            if ( e.Button == MouseButtons.Left && lvRules.SelectedItems.Count > 0 ) {
                Rule lRule = GetRule(lvRules.SelectedItems[0].Text);
                if ( lRule != null ) {
                    frmCreateRule lForm = new frmCreateRule(lRule.Name,
                                                            lRule.LeftsideEntities,
                                                            lRule.LeftsideRelations,
                                                            _CurrentModel,
                                                            lRule.Conditions,
                                                            lRule.Text);
                    if ( lForm.ShowDialog() == DialogResult.OK ) {
                        lRule.Name = lForm.RuleName;
                        lRule.Text = lForm.CodeText;
                        lvRules.SelectedItems[0].Text = lRule.Name;
                        _CurrentModel.Modified = true;
                    }
                    lForm.Dispose();
                }
            }
        }

        private void cmAddRule_Click(object sender, EventArgs e) {
            cmCreateRule_Click(sender, e);
        }

        private void cmEditRule_Click(object sender, EventArgs e) {
            if ( lvRules.SelectedItems.Count > 0 ) {
                Rule lRule = GetRule(lvRules.SelectedItems[0].Text);
                if ( lRule != null ) {
                    frmCreateRule lForm = new frmCreateRule(lRule.Name,
                                                            lRule.LeftsideEntities,
                                                            lRule.LeftsideRelations,
                                                            _CurrentModel,
                                                            lRule.Conditions,
                                                            lRule.Text);
                    if ( lForm.ShowDialog() == DialogResult.OK ) {
                        lRule.Name = lForm.RuleName;
                        lRule.Text = lForm.CodeText;
                        lvRules.SelectedItems[0].Text = lRule.Name;
                        _CurrentModel.Modified = true;
                    }
                    lForm.Dispose();
                }
            } else {
                MessageBox.Show("Выберите правило для изменения",
                                                     "Ошибка при изменении правила",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }
        }

        private void cmDeleteRule_Click(object sender, EventArgs e) {
            if ( lvRules.SelectedItems.Count > 0 ) {
                _CurrentModel.DeleteRule(lvRules.SelectedItems[0].Text);
                lvRules.Items.Remove(lvRules.SelectedItems[0]);
                _CurrentModel.Modified = true;
            } else {
                MessageBox.Show("Выберите правило для удаления",
                                                     "Ошибка при удалении правила",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
            }
        }

        private Rule GetRule(string pName) {
            foreach (Rule item in _CurrentModel.Rules) {
                if (item.Name.Trim().ToUpper() == pName.Trim().ToUpper()) return item;
            }
            return null;
        }

        private void tsbCreateRule_Click(object sender, EventArgs e) {
            cmCreateRule_Click(sender, e);
        }

        private void lvRules_MouseClick(object sender, MouseEventArgs e) {
            if ( lvRules.SelectedItems.Count > 0 ) {
                // обнуляем выделение элементов левой части всех правил
                foreach (MindFusion.Diagramming.DiagramNode node in Diagram.Nodes) {
                        node.Selected = false;
                }
                foreach (MindFusion.Diagramming.DiagramLink link in Diagram.Links) {
                        link.Selected = false;
                }
                // выделяем элементы левой части текущего правила
                Rule lRule = GetRule(((ListView)sender).SelectedItems[0].Text);
                foreach (Entity item in lRule.LeftsideEntities) {
                    GetNode(item.Name).Selected = true;
                }
                foreach (Relation item in lRule.LeftsideRelations) {
                    GetRelation(item.Name).Selected = true;
                }
            }
        }

        private void tsbShowGrid_Click(object sender, EventArgs e) {
            Diagram.ShowGrid = !Diagram.ShowGrid;
        }

        private void tsbNoZoom_Click(object sender, EventArgs e) {
            DiagramView.ZoomFactor = 100;
        }

        private void tsbZoomOut_Click(object sender, EventArgs e) {
            DiagramView.ZoomOut();
        }

        private void tsbZoomIn_Click(object sender, EventArgs e) {
            DiagramView.ZoomIn();
        }

        private MindFusion.Diagramming.Diagram Diagram;
        private MindFusion.Diagramming.WinForms.DiagramView DiagramView;
        private System.Windows.Forms.ContextMenuStrip ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem cmCreateRule;
        private System.Windows.Forms.ToolStrip tsMainMenu;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
        private System.Windows.Forms.ToolStripButton tsbNoZoom;
        private System.Windows.Forms.ToolStripButton tsbShowGrid;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ListView lvRules;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ContextMenuStrip cmRules;
        private System.Windows.Forms.ToolStripMenuItem cmEditRule;
        private System.Windows.Forms.ToolStripMenuItem cmDeleteRule;
        private System.Windows.Forms.ToolStripMenuItem cmAddRule;
        private System.Windows.Forms.ToolStripButton tsbCreateRule;
    }
}

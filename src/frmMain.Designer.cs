using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MetaLanguage
{
    /// <summary>
    /// Представляет собой основную форму приложения
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Главная панель инструментов приложения
        /// </summary>
        private ToolStrip ToolBar;

        /// <summary>
        /// Кнопка создания модели на панели инструментов
        /// </summary>
        private ToolStripButton tbCreate;

        /// <summary>
        /// Кнопка открытия модели на панели инструментов
        /// </summary>
        private ToolStripButton tbOpen;

        /// <summary>
        /// Кнопка выхода из приложения на панели инструментов
        /// </summary>
        private ToolStripButton tbExit;

        /// <summary>
        /// Главный пункт меню приложения
        /// </summary>
        private MenuStrip MainMenu;

        /// <summary>
        /// Пункт меню "Файл"
        /// </summary>
        private ToolStripMenuItem mmFile;

        /// <summary>
        /// Подпункт меню "Создать"
        /// </summary>
        private ToolStripMenuItem mmCreate;

        /// <summary>
        /// Подпункт меню "Открыть ..."
        /// </summary>
        private ToolStripMenuItem mmOpen;

        /// <summary>
        /// Разделитель подпунктов меню
        /// </summary>
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Подпункт меню "Выход"
        /// </summary>
        private ToolStripMenuItem mmExit;

        /// <summary>
        /// Таблица меток
        /// </summary>
        private ListView lvMetaModels;

        /// <summary>
        /// Таблица меток
        /// </summary>
        private ListView lvModels;

        /// <summary>
        /// Таблица меток
        /// </summary>
        private ListView lvEntities;

        /// <summary>
        /// Заголовок колонки таблицы меток с моделями
        /// </summary>
        private ColumnHeader columnHeader1;

        /// <summary>
        /// Заголовок колонки таблицы меток с моделями
        /// </summary>
        private ColumnHeader columnHeader2;

        /// <summary>
        /// Заголовок колонки таблицы меток с сущностями
        /// </summary>
        private ColumnHeader columnHeader3;

        /// <summary>
        /// Контекстное меню метамоделей
        /// </summary>
        private ContextMenuStrip MetaModelСontextMenu;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Удалить"
        /// </summary>
        private ToolStripMenuItem cmMetaModelDelete;

        /// <summary>
        /// Контекстное меню моделей
        /// </summary>
        private ContextMenuStrip ModelContextMenu;

        /// <summary>
        /// Контекстное меню сущностей
        /// </summary>
        private ContextMenuStrip EntityContextMenu;

        /// <summary>
        /// Пункт контекстного меню моделей "Создать"
        /// </summary>
        private ToolStripMenuItem cmModelCreate;

        /// <summary>
        /// Пункт контекстного меню моделей "Изменить"
        /// </summary>
        private ToolStripMenuItem cmModelModify;

        /// <summary>
        /// Пункт контекстного меню моделей "Удалить"
        /// </summary>
        private ToolStripMenuItem cmModelDelete;

        /// <summary>
        /// Пункт контекстного меню объектов "Удалить"
        /// </summary>
        private ToolStripMenuItem cmEntityDelete;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Создать"
        /// </summary>
        private ToolStripMenuItem cmMetaModelCreate;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Метамодель"
        /// </summary>
        private ToolStripMenuItem cmMetaModelCreateMetaModel;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Модель"
        /// </summary>
        private ToolStripMenuItem cmMetaModelCreateModel;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Изменить"
        /// </summary>
        private ToolStripMenuItem cmMetaModelModify;

        /// <summary>
        /// Пункт контекстного меню моделей "Модель"
        /// </summary>
        private ToolStripMenuItem cmModelCreateModel;

        /// <summary>
        /// Пункт контекстного меню метамоделей "Свойства"
        /// </summary>
        private ToolStripMenuItem cmMetaModelProperties;

        /// <summary>
        /// Пункт контекстного меню объектов "Свойства"
        /// </summary>
        private ToolStripMenuItem cmEntityProperties;

        /// <summary>
        /// Пункт контекстного меню моделей "Свойства"
        /// </summary>
        private ToolStripMenuItem cmModelProperties;

        #region Переопределенные методы

        /// <summary>
        /// Список изображений для использования в таблице меток
        /// </summary>
        private ImageList ImageList;


        /// <summary>
        /// Освобождение ресурсов, занятых формой
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        #endregion

        /// <summary>
        /// Меню "Правка"
        /// </summary>
        private ToolStripMenuItem правкаToolStripMenuItem;

        /// <summary>
        /// Меню "Справка"
        /// </summary>
        private ToolStripMenuItem справкаToolStripMenuItem;
        private ToolStripButton tbSave;
        private ToolStripMenuItem cmMetaModelClose;
        private ToolStripMenuItem cmUsedAsMetaModel;
        private ToolStripMenuItem cmTransformation;
        private ToolStripMenuItem cmTransformationMM;
        private ToolStripMenuItem cmTransformationMT;
        private ToolStripMenuItem cmRunTransformation;
        private ToolStripMenuItem cmRunTransformationMM;
        private ToolStripMenuItem cmRunTransformationMT;
        private ToolStripMenuItem трансформацииToolStripMenuItem;

        #region Методы инициализации

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.tbCreate = new System.Windows.Forms.ToolStripButton();
            this.tbOpen = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbExit = new System.Windows.Forms.ToolStripButton();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.mmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mmCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.mmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.правкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.трансформацииToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lvMetaModels = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.MetaModelСontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmMetaModelCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelCreateMetaModel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelCreateModel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelModify = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTransformation = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTransformationMM = new System.Windows.Forms.ToolStripMenuItem();
            this.cmTransformationMT = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmMetaModelClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.lvModels = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ModelContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmModelCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmModelCreateModel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmUsedAsMetaModel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmModelModify = new System.Windows.Forms.ToolStripMenuItem();
            this.cmModelDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmModelProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmRunTransformation = new System.Windows.Forms.ToolStripMenuItem();
            this.cmRunTransformationMM = new System.Windows.Forms.ToolStripMenuItem();
            this.cmRunTransformationMT = new System.Windows.Forms.ToolStripMenuItem();
            this.lvEntities = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.EntityContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmEntityDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmEntityProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBar.SuspendLayout();
            this.MainMenu.SuspendLayout();
            this.MetaModelСontextMenu.SuspendLayout();
            this.ModelContextMenu.SuspendLayout();
            this.EntityContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbCreate,
            this.tbOpen,
            this.tbSave,
            this.tbExit});
            this.ToolBar.Location = new System.Drawing.Point(0, 24);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.Size = new System.Drawing.Size(894, 25);
            this.ToolBar.TabIndex = 4;
            this.ToolBar.Text = "ToolStrip";
            // 
            // tbCreate
            // 
            this.tbCreate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCreate.Image = ((System.Drawing.Image)(resources.GetObject("tbCreate.Image")));
            this.tbCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCreate.Name = "tbCreate";
            this.tbCreate.Size = new System.Drawing.Size(23, 22);
            this.tbCreate.Text = "Создать модель";
            this.tbCreate.Click += new System.EventHandler(this.tbCreate_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(23, 22);
            this.tbOpen.Text = "Открыть модель";
            this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(23, 22);
            this.tbSave.Text = "Сохранить метамодель";
            this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // tbExit
            // 
            this.tbExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExit.Image = ((System.Drawing.Image)(resources.GetObject("tbExit.Image")));
            this.tbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbExit.Name = "tbExit";
            this.tbExit.Size = new System.Drawing.Size(23, 22);
            this.tbExit.Text = "Выход";
            this.tbExit.Click += new System.EventHandler(this.tbExit_Click);
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmFile,
            this.правкаToolStripMenuItem,
            this.трансформацииToolStripMenuItem,
            this.справкаToolStripMenuItem});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(894, 24);
            this.MainMenu.TabIndex = 3;
            this.MainMenu.Text = "Меню";
            // 
            // mmFile
            // 
            this.mmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmCreate,
            this.mmOpen,
            this.toolStripSeparator1,
            this.mmExit});
            this.mmFile.Name = "mmFile";
            this.mmFile.Size = new System.Drawing.Size(48, 20);
            this.mmFile.Text = "Файл";
            // 
            // mmCreate
            // 
            this.mmCreate.Image = ((System.Drawing.Image)(resources.GetObject("mmCreate.Image")));
            this.mmCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmCreate.Name = "mmCreate";
            this.mmCreate.Size = new System.Drawing.Size(130, 22);
            this.mmCreate.Text = "Создать";
            this.mmCreate.Click += new System.EventHandler(this.mmCreate_Click);
            // 
            // mmOpen
            // 
            this.mmOpen.Image = ((System.Drawing.Image)(resources.GetObject("mmOpen.Image")));
            this.mmOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmOpen.Name = "mmOpen";
            this.mmOpen.Size = new System.Drawing.Size(130, 22);
            this.mmOpen.Text = "Открыть...";
            this.mmOpen.Click += new System.EventHandler(this.mmOpen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(127, 6);
            // 
            // mmExit
            // 
            this.mmExit.Image = ((System.Drawing.Image)(resources.GetObject("mmExit.Image")));
            this.mmExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmExit.Name = "mmExit";
            this.mmExit.Size = new System.Drawing.Size(130, 22);
            this.mmExit.Text = "Выход";
            this.mmExit.Click += new System.EventHandler(this.mmExit_Click);
            // 
            // правкаToolStripMenuItem
            // 
            this.правкаToolStripMenuItem.Name = "правкаToolStripMenuItem";
            this.правкаToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.правкаToolStripMenuItem.Text = "Правка";
            // 
            // трансформацииToolStripMenuItem
            // 
            this.трансформацииToolStripMenuItem.Name = "трансформацииToolStripMenuItem";
            this.трансформацииToolStripMenuItem.Size = new System.Drawing.Size(111, 20);
            this.трансформацииToolStripMenuItem.Text = "Трансформации";
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.справкаToolStripMenuItem.Text = "Справка";
            // 
            // lvMetaModels
            // 
            this.lvMetaModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvMetaModels.ContextMenuStrip = this.MetaModelСontextMenu;
            this.lvMetaModels.Dock = System.Windows.Forms.DockStyle.Left;
            this.lvMetaModels.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvMetaModels.Location = new System.Drawing.Point(0, 49);
            this.lvMetaModels.MultiSelect = false;
            this.lvMetaModels.Name = "lvMetaModels";
            this.lvMetaModels.Size = new System.Drawing.Size(276, 424);
            this.lvMetaModels.SmallImageList = this.ImageList;
            this.lvMetaModels.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvMetaModels.TabIndex = 6;
            this.lvMetaModels.UseCompatibleStateImageBehavior = false;
            this.lvMetaModels.View = System.Windows.Forms.View.Details;
            this.lvMetaModels.SelectedIndexChanged += new System.EventHandler(this.lvMetaModels_SelectedIndexChanged);
            this.lvMetaModels.Click += new System.EventHandler(this.lvMetaModels_Click);
            this.lvMetaModels.DoubleClick += new System.EventHandler(this.lvMetaModels_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Метамодели";
            this.columnHeader1.Width = 272;
            // 
            // MetaModelСontextMenu
            // 
            this.MetaModelСontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmMetaModelCreate,
            this.cmMetaModelModify,
            this.cmTransformation,
            this.cmMetaModelProperties,
            this.cmMetaModelDelete,
            this.cmMetaModelClose});
            this.MetaModelСontextMenu.Name = "СontextMenu";
            this.MetaModelСontextMenu.Size = new System.Drawing.Size(207, 136);
            // 
            // cmMetaModelCreate
            // 
            this.cmMetaModelCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmMetaModelCreateMetaModel,
            this.cmMetaModelCreateModel});
            this.cmMetaModelCreate.Image = ((System.Drawing.Image)(resources.GetObject("cmMetaModelCreate.Image")));
            this.cmMetaModelCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmMetaModelCreate.Name = "cmMetaModelCreate";
            this.cmMetaModelCreate.Size = new System.Drawing.Size(206, 22);
            this.cmMetaModelCreate.Text = "Создать";
            // 
            // cmMetaModelCreateMetaModel
            // 
            this.cmMetaModelCreateMetaModel.Name = "cmMetaModelCreateMetaModel";
            this.cmMetaModelCreateMetaModel.Size = new System.Drawing.Size(143, 22);
            this.cmMetaModelCreateMetaModel.Text = "Метамодель";
            this.cmMetaModelCreateMetaModel.Click += new System.EventHandler(this.cmMetaModelCreateMetaModel_Click);
            // 
            // cmMetaModelCreateModel
            // 
            this.cmMetaModelCreateModel.Name = "cmMetaModelCreateModel";
            this.cmMetaModelCreateModel.Size = new System.Drawing.Size(143, 22);
            this.cmMetaModelCreateModel.Text = "Модель";
            this.cmMetaModelCreateModel.Click += new System.EventHandler(this.cmMetaModelCreateModel_Click);
            // 
            // cmMetaModelModify
            // 
            this.cmMetaModelModify.Name = "cmMetaModelModify";
            this.cmMetaModelModify.Size = new System.Drawing.Size(206, 22);
            this.cmMetaModelModify.Text = "Изменить";
            this.cmMetaModelModify.Click += new System.EventHandler(this.cmMetaModelModify_Click);
            // 
            // cmTransformation
            // 
            this.cmTransformation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmTransformationMM,
            this.cmTransformationMT});
            this.cmTransformation.Name = "cmTransformation";
            this.cmTransformation.Size = new System.Drawing.Size(206, 22);
            this.cmTransformation.Text = "Задать трансформацию";
            // 
            // cmTransformationMM
            // 
            this.cmTransformationMM.Name = "cmTransformationMM";
            this.cmTransformationMM.Size = new System.Drawing.Size(259, 22);
            this.cmTransformationMM.Text = "Трансформация Модель-Модель";
            this.cmTransformationMM.Click += new System.EventHandler(this.cmTransformationMM_Click);
            // 
            // cmTransformationMT
            // 
            this.cmTransformationMT.Name = "cmTransformationMT";
            this.cmTransformationMT.Size = new System.Drawing.Size(259, 22);
            this.cmTransformationMT.Text = "Трансформация Модель-Текст";
            this.cmTransformationMT.Click += new System.EventHandler(this.cmTransformationMT_Click);
            // 
            // cmMetaModelProperties
            // 
            this.cmMetaModelProperties.Image = ((System.Drawing.Image)(resources.GetObject("cmMetaModelProperties.Image")));
            this.cmMetaModelProperties.ImageTransparentColor = System.Drawing.Color.White;
            this.cmMetaModelProperties.Name = "cmMetaModelProperties";
            this.cmMetaModelProperties.Size = new System.Drawing.Size(206, 22);
            this.cmMetaModelProperties.Text = "Свойства";
            this.cmMetaModelProperties.Click += new System.EventHandler(this.cmMetaModelProperties_Click);
            // 
            // cmMetaModelDelete
            // 
            this.cmMetaModelDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmMetaModelDelete.Image")));
            this.cmMetaModelDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmMetaModelDelete.Name = "cmMetaModelDelete";
            this.cmMetaModelDelete.Size = new System.Drawing.Size(206, 22);
            this.cmMetaModelDelete.Text = "Удалить";
            this.cmMetaModelDelete.Click += new System.EventHandler(this.cmMetaModelDelete_Click);
            // 
            // cmMetaModelClose
            // 
            this.cmMetaModelClose.Name = "cmMetaModelClose";
            this.cmMetaModelClose.Size = new System.Drawing.Size(206, 22);
            this.cmMetaModelClose.Text = "Закрыть";
            this.cmMetaModelClose.Click += new System.EventHandler(this.cmMetaModelClose_Click);
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.ImageList.Images.SetKeyName(0, "29.bmp");
            this.ImageList.Images.SetKeyName(1, "24.bmp");
            this.ImageList.Images.SetKeyName(2, "25.bmp");
            // 
            // lvModels
            // 
            this.lvModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lvModels.ContextMenuStrip = this.ModelContextMenu;
            this.lvModels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvModels.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvModels.Location = new System.Drawing.Point(276, 49);
            this.lvModels.MultiSelect = false;
            this.lvModels.Name = "lvModels";
            this.lvModels.Size = new System.Drawing.Size(618, 424);
            this.lvModels.SmallImageList = this.ImageList;
            this.lvModels.TabIndex = 6;
            this.lvModels.UseCompatibleStateImageBehavior = false;
            this.lvModels.View = System.Windows.Forms.View.Details;
            this.lvModels.SelectedIndexChanged += new System.EventHandler(this.lvModels_SelectedIndexChanged);
            this.lvModels.Click += new System.EventHandler(this.lvModels_Click);
            this.lvModels.DoubleClick += new System.EventHandler(this.lvModels_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Модели";
            this.columnHeader2.Width = 320;
            // 
            // ModelContextMenu
            // 
            this.ModelContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmModelCreate,
            this.cmUsedAsMetaModel,
            this.cmModelModify,
            this.cmModelDelete,
            this.cmModelProperties,
            this.cmRunTransformation});
            this.ModelContextMenu.Name = "ModelContextMenu";
            this.ModelContextMenu.Size = new System.Drawing.Size(243, 136);
            // 
            // cmModelCreate
            // 
            this.cmModelCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmModelCreateModel});
            this.cmModelCreate.Image = ((System.Drawing.Image)(resources.GetObject("cmModelCreate.Image")));
            this.cmModelCreate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmModelCreate.Name = "cmModelCreate";
            this.cmModelCreate.Size = new System.Drawing.Size(242, 22);
            this.cmModelCreate.Text = "Создать";
            // 
            // cmModelCreateModel
            // 
            this.cmModelCreateModel.Name = "cmModelCreateModel";
            this.cmModelCreateModel.Size = new System.Drawing.Size(117, 22);
            this.cmModelCreateModel.Text = "Модель";
            this.cmModelCreateModel.Click += new System.EventHandler(this.cmModelCreateModel_Click);
            // 
            // cmUsedAsMetaModel
            // 
            this.cmUsedAsMetaModel.Name = "cmUsedAsMetaModel";
            this.cmUsedAsMetaModel.Size = new System.Drawing.Size(242, 22);
            this.cmUsedAsMetaModel.Text = "Использовать как метамодель";
            this.cmUsedAsMetaModel.Click += new System.EventHandler(this.cmUsedAsMetaModel_Click);
            // 
            // cmModelModify
            // 
            this.cmModelModify.Name = "cmModelModify";
            this.cmModelModify.Size = new System.Drawing.Size(242, 22);
            this.cmModelModify.Text = "Изменить";
            this.cmModelModify.Click += new System.EventHandler(this.cmModelModify_Click);
            // 
            // cmModelDelete
            // 
            this.cmModelDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmModelDelete.Image")));
            this.cmModelDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmModelDelete.Name = "cmModelDelete";
            this.cmModelDelete.Size = new System.Drawing.Size(242, 22);
            this.cmModelDelete.Text = "Удалить";
            this.cmModelDelete.Click += new System.EventHandler(this.cmModelDelete_Click);
            // 
            // cmModelProperties
            // 
            this.cmModelProperties.Image = ((System.Drawing.Image)(resources.GetObject("cmModelProperties.Image")));
            this.cmModelProperties.ImageTransparentColor = System.Drawing.Color.White;
            this.cmModelProperties.Name = "cmModelProperties";
            this.cmModelProperties.Size = new System.Drawing.Size(242, 22);
            this.cmModelProperties.Text = "Свойства";
            this.cmModelProperties.Click += new System.EventHandler(this.cmModelProperties_Click);
            // 
            // cmRunTransformation
            // 
            this.cmRunTransformation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmRunTransformationMM,
            this.cmRunTransformationMT});
            this.cmRunTransformation.Name = "cmRunTransformation";
            this.cmRunTransformation.Size = new System.Drawing.Size(242, 22);
            this.cmRunTransformation.Text = "Выполнить трансформацию";
            // 
            // cmRunTransformationMM
            // 
            this.cmRunTransformationMM.Name = "cmRunTransformationMM";
            this.cmRunTransformationMM.Size = new System.Drawing.Size(259, 22);
            this.cmRunTransformationMM.Text = "Трансформация Модель-Модель";
            this.cmRunTransformationMM.Click += new System.EventHandler(this.cmRunTransformationMM_Click);
            // 
            // cmRunTransformationMT
            // 
            this.cmRunTransformationMT.Name = "cmRunTransformationMT";
            this.cmRunTransformationMT.Size = new System.Drawing.Size(259, 22);
            this.cmRunTransformationMT.Text = "Трансформация Модель-Текст";
            this.cmRunTransformationMT.Click += new System.EventHandler(this.cmRunTransformationMT_Click);
            // 
            // lvEntities
            // 
            this.lvEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.lvEntities.ContextMenuStrip = this.EntityContextMenu;
            this.lvEntities.Dock = System.Windows.Forms.DockStyle.Right;
            this.lvEntities.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvEntities.Location = new System.Drawing.Point(600, 49);
            this.lvEntities.MultiSelect = false;
            this.lvEntities.Name = "lvEntities";
            this.lvEntities.Size = new System.Drawing.Size(294, 424);
            this.lvEntities.SmallImageList = this.ImageList;
            this.lvEntities.TabIndex = 6;
            this.lvEntities.UseCompatibleStateImageBehavior = false;
            this.lvEntities.View = System.Windows.Forms.View.Details;
            this.lvEntities.DoubleClick += new System.EventHandler(this.lvEntities_DoubleClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Сущности";
            this.columnHeader3.Width = 290;
            // 
            // EntityContextMenu
            // 
            this.EntityContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmEntityDelete,
            this.cmEntityProperties});
            this.EntityContextMenu.Name = "ObjectContextMenu";
            this.EntityContextMenu.Size = new System.Drawing.Size(126, 48);
            // 
            // cmEntityDelete
            // 
            this.cmEntityDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmEntityDelete.Image")));
            this.cmEntityDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmEntityDelete.Name = "cmEntityDelete";
            this.cmEntityDelete.Size = new System.Drawing.Size(125, 22);
            this.cmEntityDelete.Text = "Удалить";
            this.cmEntityDelete.Click += new System.EventHandler(this.cmEntityDelete_Click);
            // 
            // cmEntityProperties
            // 
            this.cmEntityProperties.Image = ((System.Drawing.Image)(resources.GetObject("cmEntityProperties.Image")));
            this.cmEntityProperties.ImageTransparentColor = System.Drawing.Color.White;
            this.cmEntityProperties.Name = "cmEntityProperties";
            this.cmEntityProperties.Size = new System.Drawing.Size(125, 22);
            this.cmEntityProperties.Text = "Свойства";
            this.cmEntityProperties.Click += new System.EventHandler(this.cmEntityProperties_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 473);
            this.Controls.Add(this.lvEntities);
            this.Controls.Add(this.lvModels);
            this.Controls.Add(this.lvMetaModels);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.MainMenu);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MetaLanguage";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.MetaModelСontextMenu.ResumeLayout(false);
            this.ModelContextMenu.ResumeLayout(false);
            this.EntityContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Открытые и закрытые поля

        /// <summary>
        /// Компоненты формы
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Метамодели и модели приложения
        /// </summary>
        private List<Model> Models = new List<Model>();

        #endregion

        #region Методы-обработчики событий элементов
        /// <summary>
        /// Создает экземпляр формы
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Создает модель по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Создать"
        /// </summary>
        private void mmCreate_Click(object sender, EventArgs e)
        {
            CreateModel(true);
        }

        /// <summary>
        /// Открывает модель по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Открыть ..."
        /// </summary>
        private void mmOpen_Click(object sender, EventArgs e)
        {
            OpenModel();
        }

        /// <summary>
        /// Закрывает приложение по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Выход"
        /// </summary>
        private void mmExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Создает модель по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Создать"
        /// </summary>
        void tbCreate_Click(object sender, EventArgs e)
        {
            CreateModel(true);
        }

        /// <summary>
        /// Открывает модель по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Открыть ..."
        /// </summary>
        void tbOpen_Click(object sender, EventArgs e)
        {
            OpenModel();
        }

        /// <summary>
        /// Закрывает приложение по щелчку по кнопке на панели инструментов, подпункту меню "Файл/Выход"
        /// </summary>
        void tbExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Отображает на панели таблицы соответствующие метамодели и указанные в ней модели
        /// </summary>
        void lvMetaModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvModels.Items.Clear();
            lvEntities.Items.Clear();
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                if (metaModel != null)
                {
                    if (metaModel.InstanceModels != null)
                    {
                        foreach (Model instanceModel in metaModel.InstanceModels)
                            lvModels.Items.Add(instanceModel.Name, 2);
                        foreach (Entity entity in metaModel.Entities)
                            lvEntities.Items.Add(entity.Name, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Отображает на панели таблицы указанные в модели сущности
        /// </summary>
        void lvModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvEntities.Items.Clear();
            if (lvModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvModels.SelectedItems[0].Text);
                if (model != null)
                {
                    foreach (Entity entity in model.Entities)
                        lvEntities.Items.Add(entity.Name, 0);
                }
            }
        }


        #endregion


        private Model GetModel(string ModelName)
        {
            foreach (Model model in Models)
                if (model.Name.ToUpper().Trim() == ModelName.ToUpper().Trim())
                    return model;
            return null;
        }
        private void cmMetaModelCreateMetaModel_Click(object sender, EventArgs e)
        {
            CreateModel(true);
        }

        private void cmMetaModelCreateModel_Click(object sender, EventArgs e)
        {
            CreateModel(false);
        }

        private void cmMetaModelModify_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                frmEditor frmedit = new frmEditor(metaModel);
                frmedit.ShowDialog();
                metaModel.Modified = metaModel.Modified || frmedit.Modified;
            }
            else
                MessageBox.Show("Выберите метамодель для изменения",
                    "Ошибка при изменении метамодели", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmMetaModelDelete_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel=GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                foreach(Model instanceModel in metaModel.InstanceModels)
                    Models.Remove(instanceModel);
                metaModel.DeleteModel();
                Models.Remove(metaModel);
                lvMetaModels.Items.Remove(lvMetaModels.SelectedItems[0]);
                lvModels.Items.Clear();
                lvEntities.Items.Clear();
            }
            else
                MessageBox.Show("Выберите метамодель для удаления",
                    "Ошибка при удалении метамодели", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmMetaModelProperties_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvMetaModels.SelectedItems[0].Text);
                model.ModifyModel();
                lvMetaModels.SelectedItems[0].Text=model.Name;
            }
            else
                MessageBox.Show("Метамодель не выбрана. Выберите метамодель",
                    "Ошибка при отображении свойств", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmModelCreateModel_Click(object sender, EventArgs e)
        {
            CreateModel(false);
        }


        private void cmModelModify_Click(object sender, EventArgs e)
        {
            if (lvModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvModels.SelectedItems[0].Text.Trim());
                frmEditor frmedit = new frmEditor(model);
                frmedit.ShowDialog();
                model.Modified = frmedit.Modified;
                lvModels_SelectedIndexChanged(null,null);
            }
            else
                MessageBox.Show("Выберите модель для изменения",
                    "Ошибка при изменении модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmModelDelete_Click(object sender, EventArgs e)
        {
            if (lvModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvModels.SelectedItems[0].Text.Trim());
                model.DeleteModel();
                Models.Remove(model);
                lvModels.Items.Remove(lvModels.SelectedItems[0]);
                lvEntities.Items.Clear();
            }
            else
                MessageBox.Show("Выберите модель для удаления",
                    "Ошибка при удалении модели", MessageBoxButtons.OK);
        }


        private void cmModelProperties_Click(object sender, EventArgs e)
        {
            if (lvModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvModels.SelectedItems[0].Text);
                model.ModifyModel();
                lvModels.SelectedItems[0].Text = model.Name;
            }
            else
                MessageBox.Show("Модель не выбрана. Выберите модель",
                    "Ошибка при отображении свойств", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void cmEntityDelete_Click(object sender, EventArgs e)
        {
            if (lvEntities.SelectedItems.Count > 0)
            {
                if (lvModels.SelectedItems.Count > 0)
                    GetModel(lvModels.SelectedItems[0].Text.Trim()).DeleteEntity(lvEntities.SelectedItems[0].Text);
                else
                    if (lvMetaModels.SelectedItems.Count > 0)
                    {
                        Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                        metaModel.DeleteEntity(lvEntities.SelectedItems[0].Text);
                    }
                lvEntities.Items.Remove(lvEntities.SelectedItems[0]);
            }
            else
                MessageBox.Show("Выберите сущность для удаления",
                    "Ошибка при удалении сущности", MessageBoxButtons.OK);
        }

        private void cmEntityProperties_Click(object sender, EventArgs e)
        {
            if (lvEntities.SelectedItems.Count > 0)
            {
                Model model =null;
                if (lvModels.SelectedItems.Count > 0)
                    model = GetModel(lvModels.SelectedItems[0].Text.Trim());
                else
                    if (lvMetaModels.SelectedItems.Count > 0)
                    {
                        model = GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                    }
                Entity entity = model.GetEntity(lvEntities.SelectedItems[0].Text);
                entity.Modify();
                lvEntities.SelectedItems[0].Text = entity.Name;
            }
            else
                MessageBox.Show("Сущность не выбрана. Выберите сущность",
                    "Ошибка при отображении свойств", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        
        #region Методы класса
        private void CreateModel(bool isMetaModel)
        {
            Model model = null;
            if (isMetaModel)
            {
                model = new Model(null);
                if (model.Name != "")
                    lvMetaModels.Items.Add(model.Name, 1);
            }
            else
            {
                if (lvMetaModels.SelectedItems.Count > 0)
                {
                    model = new Model(GetModel(lvMetaModels.SelectedItems[0].Text));
                    if (model.Name != "")
                        lvModels.Items.Add(model.Name, 2);
                }
                else
                    MessageBox.Show("Не удалось создать модель. Не выбрана метамодель для создания модели. Выберите метамодель.", 
                        "Ошибка при создании модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if ((model != null) && (model.Name != ""))
                Models.Add(model);
        }

        private void OpenModel()
        {
            OpenFileDialog open_dialog = new OpenFileDialog();
            open_dialog.Filter = "Файлы моделей (*.mlg)|*.mlg";
            open_dialog.InitialDirectory = Environment.CurrentDirectory;
            if (open_dialog.ShowDialog() == DialogResult.OK)
            {
                System.Runtime.Serialization.IFormatter formatter =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new ModelFileBinder();
                Model model;
                try
                {
                    using (Stream stream = new FileStream(open_dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        model = (Model)formatter.Deserialize(stream);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    MessageBox.Show("Файл не является файлом модели или повреждён",
                        "Ошибка при открытии модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                model.Modified = false;
                if (GetModel(model.Name)==null)
                {
                    Models.Add(model);
                    foreach (Model instanceModel in model.InstanceModels)
                        Models.Add(instanceModel);
                    lvMetaModels.Items.Add(model.Name, 1);
                }
                else
                    MessageBox.Show("Данная модель уже открыта", 
                        "Ошибка при открытии модели", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Пропускает при открытии файла модели только типы программы, их списки и типы
        /// System.Drawing, которые хранят сущности и связи; любой другой тип прерывает чтение
        /// </summary>
        private class ModelFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !Allowed(type))
                    throw new System.Runtime.Serialization.SerializationException("Недопустимый тип в файле модели: " + typeName);
                return type;
            }

            private static bool Allowed(Type type)
            {
                if (type.IsGenericType)
                    return type.GetGenericTypeDefinition() == typeof(List<>) && Allowed(type.GetGenericArguments()[0]);
                return type.Assembly == typeof(Model).Assembly || type == typeof(System.Drawing.Font) || type == typeof(System.Drawing.FontStyle) ||
                    type == typeof(System.Drawing.GraphicsUnit) || type == typeof(System.Drawing.Color) || type == typeof(System.Drawing.RectangleF);
            }
        }

        void lvMetaModels_Click(object sender, EventArgs e)
        {
            lvMetaModels_SelectedIndexChanged(null, null);
        }

        void lvModels_Click(object sender, EventArgs e)
        {
            lvModels_SelectedIndexChanged(null, null);
        }

        void tbSave_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text);
                if (metaModel != null) metaModel.SaveModel();
            }

        }

        void tbSaveAs_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text);
                if (metaModel != null) metaModel.SaveAsModel();
            }
        }

        void lvMetaModels_DoubleClick(object sender, EventArgs e)
        {
            cmMetaModelModify_Click(sender, e);
        }

        void lvModels_DoubleClick(object sender, EventArgs e)
        {
            cmModelModify_Click(sender, e);
        }

        void lvEntities_DoubleClick(object sender, EventArgs e)
        {
            cmEntityProperties_Click(sender, e);
        }

        void cmMetaModelClose_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count > 0)
            {
                Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text.Trim());
                if (metaModel.Modified)
                    if (MessageBox.Show(
                        "Метамодель была изменена. Сохранить изменения?",
                        "Сохранение изменений в метамодели", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.Yes) metaModel.SaveModel();
                cmMetaModelDelete_Click(sender, e);
            }
            else
                MessageBox.Show("Выберите метамодель для закрытия",
                    "Ошибка при закрытии метамодели", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
                foreach (Model model in Models)
                    if ((model.MetaModel == null) && (model.Modified))
                        if (MessageBox.Show(
                            "Метамодель " + model.Name +
                            " была изменена. Сохранить изменения?",
                            "Сохранение изменений в метамодели", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                            model.SaveModel();
        }
        #endregion

        private void cmUsedAsMetaModel_Click(object sender, EventArgs e)
        {
            if ((lvModels.SelectedItems.Count > 0) && (lvModels.SelectedItems[0].Text!=""))
            {
                lvMetaModels.Items.Add(lvModels.SelectedItems[0].Text, 1);
                GetModel(lvModels.SelectedItems[0].Text).Modified = true;
            }
        }

        private void cmTransformationMM_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count == 0)
                return;
            Model metaModel = GetModel(lvMetaModels.SelectedItems[0].Text);
            if (metaModel.RulesMM.Count>0)
            {
                Model targetMetaModel = GetModel(metaModel.RulesMM[0].TargetMetaModel.Name);
                if (targetMetaModel == null)
                {
                    MessageBox.Show( "Не открыта целевая метамодель. Откройте метамодель " + metaModel.RulesMM[0].TargetMetaModel.Name,
                        "Ошибка при определении трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    frmTransformationMM frmMM = new frmTransformationMM(metaModel,targetMetaModel);
                    frmMM.ShowDialog();
                }
            }
            else
            {
                List<string> metaModelNames = new List<string>();
                foreach (ListViewItem item in lvMetaModels.Items)
                    metaModelNames.Add(item.Text);
                metaModelNames.Remove(lvMetaModels.SelectedItems[0].Text);
                frmModels frmMod = new frmModels(metaModelNames);
                if (frmMod.ShowDialog() == DialogResult.OK)
                {
                    frmTransformationMM frmMM = new frmTransformationMM(metaModel, GetModel(frmMod.MetaModelName));
                    frmMM.ShowDialog();
                }
            }
        }

        private void cmTransformationMT_Click(object sender, EventArgs e)
        {
            if (lvMetaModels.SelectedItems.Count == 0)
                return;
            frmTransformationMT frmMT = new frmTransformationMT(GetModel(lvMetaModels.SelectedItems[0].Text));
            frmMT.ShowDialog();
        }

        private void cmRunTransformationMT_Click(object sender, EventArgs e)
        {
            if (lvModels.SelectedItems.Count > 0)
            {
                frmText textForm = new frmText( GetModel(lvModels.SelectedItems[0].Text.Trim()).TransformationMT());
                textForm.ShowDialog();
            }
        }

        private void cmRunTransformationMM_Click(object sender, EventArgs e)
        {
            if (lvModels.SelectedItems.Count > 0)
            {
                Model model = GetModel(lvModels.SelectedItems[0].Text.Trim());
                if (model.MetaModel.RulesMM.Count == 0)
                    return;
                Model targetMetaModel = GetModel(model.MetaModel.RulesMM[0].TargetMetaModel.Name);
                if (targetMetaModel == null)
                {
                    MessageBox.Show("Не открыта целевая метамодель. Откройте метамодель " + model.MetaModel.RulesMM[0].TargetMetaModel.Name,
                        "Ошибка при определении трансформации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Model newModel = model.TransformationMM(targetMetaModel);
                    if (newModel != null)
                    {
                        Models.Add(newModel);
                        MessageBox.Show( "Трансформация выполнена. Создана модель " + newModel.Name,
                            "Трансформация моделей", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

        }
    }
}

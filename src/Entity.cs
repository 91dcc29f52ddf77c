/*
 * Models an entity type inside a Model and keeps it in step with two kinds of dependants: entities
 * in the model's instance models whose PrototypeEntity is this entity, and child entities listed
 * in Children. Constructing an entity registers it in its model and marks the model modified. New
 * attributes reach instance entities as fresh Attribute copies. Attributes, constraints and
 * operations added to an entity with children are shared with those children as the same objects
 * and flagged Inheritable, which later lets removals recurse. Setters report name conflicts
 * through message boxes rather than exceptions and push some values down to instance entities.
 */
namespace MetaLanguage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Properties without Browsable(false) are the ones a PropertyGrid shows, each labelled by its
    /// DisplayName.
    /// </summary>
    [Serializable()]
    public class Entity
    {
        private string _Name;
        private int _InstancesCount;
        private List<Attribute> _Attributes;
        private List<Operation> _Operations;
        private List<Constraint> _Constraints;
        private Unique _UniqueFlag;
        private string _Description = "";
        /// <summary>
        /// Owning model; its InstanceModels are scanned to find entities whose PrototypeEntity is
        /// this entity.
        /// </summary>
        private Model _Model;
        /// <summary>
        /// Holds relations added through AddRelation; OutgoingRelations and IncomingRelations
        /// filter this list by source and by target.
        /// </summary>
        private List<Relation> _AllRelations;
        /// <summary>
        /// Set only by the constructor; instance entities are found by comparing this reference
        /// with the entity being changed.
        /// </summary>
        private Entity _PrototypeEntity;
        /// <summary>
        /// Inheritance links between entity types; the constructor sets neither, so callers fill
        /// Parent and Children, and added attributes, constraints and operations flow from an
        /// entity to its Children.
        /// </summary>
        private Entity _Parent = null;
        private List<Entity> _Children = new List<Entity>();
        private string _PictureElementName;
        private string _PictureFileName = "";
        private RectangleF _Position;
        private Font _TextFont;
        private Color _FillColor;

        /// <summary>
        /// The given lists are stored as references, so later changes made through Attributes,
        /// Operations or Constraints also alter the caller's lists. pModel must be non-null because
        /// the entity adds itself to pModel.Entities.
        /// </summary>
        public Entity(string pName, int pInstancesCount, List<Attribute> pAttributes, List<Operation> pOperations,
            List<Constraint> pConstraints, Unique pFlag, string pDescription, Model pModel, Entity pPrototypeEntity, string pPictureElementName,
            string pPictureFileName, RectangleF pPosition, Font pTextFont, Color pFillColor)
        {
            _Name = pName;
            _InstancesCount = pInstancesCount;
            _Attributes = pAttributes;
            _Operations = pOperations;
            _Constraints = pConstraints;
            _UniqueFlag = pFlag;
            _Model = pModel;
            _PrototypeEntity = pPrototypeEntity;
            _PictureElementName = pPictureElementName;
            _Description = pDescription;
            _AllRelations = new List<Relation>();
            _Position = pPosition;
            _TextFont = pTextFont;
            _FillColor = pFillColor;

            // Because registration happens here, creating an Entity is enough to place it in the
            // model and flag the model as changed.
            _Model.Entities.Add(this);
            _Model.Modified = true;

            _PictureFileName = pPictureFileName;
        }

        [Browsable(false)]
        public Entity PrototypeEntity
        {
            get { return _PrototypeEntity; }
        }

        [DisplayName("Имя")]
        public string Name
        {
            get { return _Name; }
            set
            {
                // With UniquePerModel, or in a metamodel (which has no meta-model), the name only
                // has to be free in this entity's own model. Otherwise it is checked across every
                // instance model of the meta-model.
                if (_UniqueFlag == Unique.UniquePerModel || _Model.MetaModel == null)
                {
                    Entity ent = _Model.GetEntity(value);
                    // Matching the entity itself lets an entity keep its current name without a
                    // conflict; on a real conflict the name stays unchanged and no exception is
                    // raised.
                    if ((ent == null) || (ent == this))
                    {
                        _Name = value;
                    }
                    else
                    {
                        MessageBox.Show("Сущность с таким именем уже существует. Введите другое имя сущности", "Ошибка при создании сущности", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Checking stops at the first clash in any instance model, and the name is set
                    // only after every instance model passes.
                    foreach (Model mod in _Model.MetaModel.InstanceModels)
                    {
                        Entity ent = mod.GetEntity(value);
                        if (ent != null && ent != this)
                        {
                            MessageBox.Show("Сущность с таким именем уже существует. Введите другое имя сущности", "Ошибка при создании сущности", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    _Name = value;
                }
            }
        }

        [DisplayName("Количество экземпляров")]
        public int InstancesCount
        {
            get { return _InstancesCount; }
            // Only zero does more than store the value: it calls DeleteEntity for each entity
            // whose PrototypeEntity is this one. Example: [A, B, C] with A and C built from this
            // entity; at i=0 A is deleted, leaving [B, C]; B is kept and i becomes 1; C is
            // deleted, leaving [B].
            set
            {
                _InstancesCount = value;

                int i = 0;

                if (_InstancesCount == 0)
                {
                    foreach (Model mod in _Model.InstanceModels)
                    {
                        i = 0;

                        while (i < mod.Entities.Count)
                        {
                            // The index advances only past entities that are kept, because a
                            // deletion moves the next entity to index i.
                            if (mod.Entities[i].PrototypeEntity == this)
                                mod.DeleteEntity(mod.Entities[i]);
                            else
                                i += 1;
                        }
                    }
                }
            }
        }

        [DisplayName("Флаг уникальности")]
        [TypeConverter(typeof(EnumTypeConverter))]
        public Unique UniqueFlag
        {
            get { return _UniqueFlag; }
            // Each instance entity built from this one receives the value through this same
            // setter, so the change also runs through that entity's own instance models.
            set
            {
                this._UniqueFlag = value;
                foreach (Model mod in _Model.InstanceModels)
                    foreach (Entity ent in mod.Entities)
                        if (ent.PrototypeEntity == this)
                            ent.UniqueFlag = value;
            }
        }

        [Browsable(false)]
        public List<Attribute> Attributes
        {
            get { return _Attributes; }
        }

        [Browsable(false)]
        public List<Operation> Operations
        {
            get { return _Operations; }
        }

        [Browsable(false)]
        public List<Constraint> Constraints
        {
            get { return _Constraints; }
        }

        [Browsable(false)]
        public Model Model
        {
            get { return _Model; }
        }

        [DisplayName("Описание")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [Browsable(false)]
        public string PictureElementName
        {
            get { return _PictureElementName; }
            set { _PictureElementName = value; }
        }

        [Browsable(false)]
        public string PictureFileName
        {
            get { return _PictureFileName; }
            set { _PictureFileName = value; }
        }

        [Browsable(false)]
        public RectangleF Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        [DisplayName("Цвет заливки")]
        public Color FillColor
        {
            get { return _FillColor; }
            // Pushed down to instance entities in the same recursive way as UniqueFlag.
            set
            {
                _FillColor = value;

                foreach (Model mod in _Model.InstanceModels)
                    foreach (Entity ent in mod.Entities)
                        if (ent.PrototypeEntity == this)
                            ent.FillColor = value;
            }
        }

        [DisplayName("Шрифт")]
        public Font TextFont
        {
            get { return _TextFont; }
            set
            {
                _TextFont = value;
            }
        }

        [Browsable(false)]
        public Entity Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        [Browsable(false)]
        public List<Entity> Children
        {
            get { return _Children; }
            set { _Children = value; }
        }

        public void AddRelation(Relation pRelation)
        {
            _AllRelations.Add(pRelation);
        }

        /// <summary>
        /// Same effect as RemoveRelation; List.Remove leaves the list unchanged when the relation
        /// is absent.
        /// </summary>
        public void DeleteRelation(Relation pRelation)
        {
            _AllRelations.Remove(pRelation);
        }

        /// <summary>
        /// Returns the live list, so edits to it skip AddRelation and DeleteRelation.
        /// </summary>
        [Browsable(false)]
        public List<Relation> Relations
        {
            get { return _AllRelations; }
        }

        /// <summary>
        /// Builds a new list on every read, so adding to the result does not change the entity; a
        /// relation whose source and target are both this entity appears here and in
        /// IncomingRelations.
        /// </summary>
        [Browsable(false)]
        public List<Relation> OutgoingRelations
        {
            get
            {
                List<Relation> outgoingRelations = new List<Relation>();

                foreach (Relation rel in this._AllRelations)
                    if (rel.SourceEntity == this)
                        outgoingRelations.Add(rel);

                return outgoingRelations;
            }
        }

        [Browsable(false)]
        public List<Relation> IncomingRelations
        {
            get
            {
                List<Relation> incomingRelations = new List<Relation>();

                foreach (Relation rel in this._AllRelations)
                    if (rel.TargetEntity == this)
                        incomingRelations.Add(rel);

                return incomingRelations;
            }
        }

        /// <summary>
        /// Names are compared upper-cased and trimmed, so " size" and "SIZE" clash; on a clash the
        /// message box appears and nothing is added anywhere.
        /// </summary>
        public void AddAttribute(Attribute pAttribute)
        {
            foreach (Attribute attr in _Attributes)
            {
                if (attr.Name.ToUpper().Trim() == pAttribute.Name.ToUpper().Trim())
                {
                    MessageBox.Show("Атрибут с таким именем уже существует. Введите другое имя атрибута", 
                        "Ошибка при создании атрибута", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            _Attributes.Add(pAttribute);

            // Instance entities get a fresh Attribute carrying name, type, mandatory flag, default
            // value and description, so their Value stays independent; the copy goes through
            // AddAttribute and meets the same duplicate check.
            foreach (Model mod in _Model.InstanceModels)
                foreach (Entity ent in mod.Entities)
                    if (ent.PrototypeEntity == this)
                        ent.AddAttribute(new Attribute(pAttribute.Name, pAttribute.Type, pAttribute.Mandatory, pAttribute.DefaultValue, pAttribute.Description));

            // Children receive the same object rather than a copy, and the Inheritable flag set
            // here is what later lets RemoveAttribute recurse into them; a child that already has
            // the name rejects it with its own message box.
            if (_Children.Count > 0)
            {
                pAttribute.Inheritable = true; 

                foreach (Entity ent in _Children)
                {
                    // The recursive call also copies the attribute into this child's instances.
                    ent.AddAttribute(pAttribute);
                }
            }
        }

        /// <summary>
        /// Unlike AddAttribute, there is no duplicate check and nothing is sent to instance
        /// entities; only children, recursively, get the same object.
        /// </summary>
        public void AddConstraint(Constraint pConstraint)
        {
            this._Constraints.Add(pConstraint);

            if (_Children.Count > 0)
            {
                pConstraint.Inheritable = true;

                foreach (Entity ent in _Children)
                {
                    ent.AddConstraint(pConstraint);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as AddConstraint: shared with children, not with instance
        /// entities.
        /// </summary>
        public void AddOperation(Operation pOperation)
        {
            this._Operations.Add(pOperation);

            if (_Children.Count > 0)
            {
                pOperation.Inheritable = true;

                foreach (Entity ent in _Children)
                {
                    ent.AddOperation(pOperation);
                }
            }
        }

        public void RemoveRelation(Relation pRelation)
        {
            _AllRelations.Remove(pRelation);
        }

        /// <summary>
        /// Looks the attribute up with the same upper-cased, trimmed match that AddAttribute uses.
        /// </summary>
        public void RemoveAttribute(string pName)
        {
            Attribute attr = GetAttribute(pName);

            //удаляем атрибут у всех сущностей-потомков
            foreach (Model mod in _Model.InstanceModels)
                foreach (Entity ent in mod.Entities)
                    if (ent.PrototypeEntity == this)
                        ent.Attributes.Remove(ent.GetAttribute(pName));

            // Instance entities are matched by name because they hold copies, while this entity's
            // own entry is removed by reference.
            _Attributes.Remove(attr);

            // Inheritable is set only when the attribute was added to an entity that already had
            // children, so an attribute added before any child existed is not removed from
            // children here.
            if (attr.Inheritable)
            {
                // Child types hold the same object. The recursive call removes it from each child,
                // from that child's instances, which hold copies, and from the child's own children.
                foreach (Entity ent in _Children)
                {
                    ent.RemoveAttribute(attr.Name);
                }
            }
        }

        /// <summary>
        /// Returns the first attribute whose upper-cased, trimmed name equals the argument's, or
        /// null when none does.
        /// </summary>
        public Attribute GetAttribute(string pName)
        {
            foreach (Attribute attr in _Attributes)
                if (attr.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                    return attr;

            return null;
        }

        /// <summary>
        /// Prefers Value and falls back to DefaultValue; it returns an empty string when the name
        /// is unknown or both are null. Example: Value null and DefaultValue 10 give 10, while both
        /// null keep the scan going and end with "".
        /// </summary>
        public object GetAttributeValue(string pName)
        {
            foreach (Attribute attr in _Attributes)
                if (attr.Name.ToUpper().Trim() == pName.ToUpper().Trim())
                {
                    if (attr.Value != null)
                        return attr.Value;
                    else if (attr.DefaultValue != null)
                        return attr.DefaultValue;
                }

            return "";
        }

        /// <summary>
        /// Recurses into children only for a constraint flagged Inheritable, removing the same
        /// object from each; instance entities are not touched.
        /// </summary>
        public void RemoveConstraint(Constraint pConstraint)
        {
            this._Constraints.Remove(pConstraint);

            if (pConstraint.Inheritable)
            {
                foreach (Entity ent in _Children)
                {
                    ent.RemoveConstraint(pConstraint);
                }
            }
        }

        /// <summary>
        /// Mirrors RemoveConstraint for operations.
        /// </summary>
        public void RemoveOperation(Operation pOperation)
        {
            this._Operations.Remove(pOperation);

            if (pOperation.Inheritable)
            {
                foreach (Entity ent in _Children)
                {
                    ent.RemoveOperation(pOperation);
                }
            }
        }

        /// <summary>
        /// Opens the entity dialog and, only when it closes with OK, copies the edited values
        /// straight into the fields, so the checks and propagation in the Name, InstancesCount and
        /// UniqueFlag setters do not run. The attribute, operation and constraint lists are
        /// replaced by the form's lists.
        /// </summary>
        public void Modify()
        {
            frmCreateEntity frm = new frmCreateEntity(this);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                _Name = frm.EntityName;
                _PictureElementName = frm.PictureElementName;
                _PictureFileName = frm.PictureFileName;
                _InstancesCount = frm.InstancesCount;
                _UniqueFlag = frm.EntityUnique;
                _Description = frm.EntityDescription;
                _Attributes = frm.EntityAttributes;
                _Operations = frm.EntityOperations;
                _Constraints = frm.EntityConstraints;

                // Instance entities are updated by position: attribute i of an instance takes the
                // name, type, mandatory flag, default value and description of attribute i here,
                // and its Value is kept. The loops count the instance's items, so each instance
                // list must be in the same order as this entity's and no longer.
                foreach (Model mod in _Model.InstanceModels)
                    foreach (Entity ent in mod.Entities)
                        if (ent.PrototypeEntity == this)
                        {
                            ent.PictureElementName = this.PictureElementName;
                            ent.PictureFileName = this.PictureFileName;

                            for (int acount = 0; acount < ent.Attributes.Count; acount++)
                            {
                                ent.Attributes[acount].Name = this.Attributes[acount].Name;
                                ent.Attributes[acount].Type = this.Attributes[acount].Type;
                                ent.Attributes[acount].Mandatory = this.Attributes[acount].Mandatory;
                                ent.Attributes[acount].DefaultValue = this.Attributes[acount].DefaultValue;
                                ent.Attributes[acount].Description = this.Attributes[acount].Description;
                            }

                            for (int ccount = 0; ccount < ent.Constraints.Count; ccount++)
                            {
                                ent.Constraints[ccount].Attribute = this.Constraints[ccount].Attribute;
                                ent.Constraints[ccount].Sign = this.Constraints[ccount].Sign;
                                ent.Constraints[ccount].Value = this.Constraints[ccount].Value;
                                ent.Constraints[ccount].ErrorMessage = this.Constraints[ccount].ErrorMessage;
                            }

                            for (int ocount = 0; ocount < ent.Operations.Count; ocount++)
                            {
                                MessageBox.Show("!!!");
                            }

                        }
            }
        }
    }
}
